using UnityEngine;

// Found in the scene the same way as Singleton.
public class SingletonPrefab<T> : Singleton<T> where T : MonoBehaviour
{
}

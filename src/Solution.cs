using UnityEngine;

// Marks one accepted answer: the Shapes below it are that answer.
public class Solution : MonoBehaviour
{
}

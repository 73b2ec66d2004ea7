using UnityEngine;
using System.Collections.Generic;
using System.Linq;

// Player в этой игре выбирает куда перемещать верхнее тело со спички
// чтобы получилось фигура(геометрическая) указанная сверху.
// Цвет фигуры не имеет значения, фигура должна совпадать
// как только получилось(пример фигура - вниз) выигрыш
// этот класс должен хранить данные о уровне 
// содержащий куски головоломки для Shape и стак для них
public class LevelData : MonoBehaviour
{
	//корень gameField
	public GameObject gameFieldShapeContainer;
	//корень stack
	public GameObject stackShapeContainer;
	// корень solution
	public GameObject solutionShapeContainer;
	// сколько кусков спичек будет в стеке для размещения
	public int countMatchStack;
	//текст задания
	public string missionText;

	[Header("Game field shapes")]
	[Space(5)]
	public int capacityStack = 20;
	[HideInInspector]
	public List<Shape> shapeGameField;


	[Header("Stack")]
	[Space(5)]
	[HideInInspector]
	public int currentSizeStack;
	[HideInInspector]
	public List<Shape> stackShapes;

	[HideInInspector]
	public List<List<Shape>> solutionsListShape;

	int numberSelectedLevel;

	//инициализация игрового поля
	public void InitGameField()
	{
		// The stack must be built before OnChangeSizeStack reads currentSizeStack and stackShapes.
		InitShapeWithMatch();
		InitStack(capacityStack, countMatchStack);
		InitShapeSolution();
		GameplayManager.Instance.OnChangeNumberLevel();
		// stackShapes.Capacity equals capacityStack, because the list is created with that
		// capacity and gets exactly that many entries.
		GameplayManager.Instance.OnChangeSizeStack(currentSizeStack, stackShapes.Capacity);
		GameplayManager.Instance.OnChangeMission(missionText);

	}

	// формируем список shape из игрового поля
	// shapes - с игравыми спичками
	void InitShapeWithMatch()
	{
		//Берём все фигуры из контейнера GameField
		shapeGameField = new List<Shape>();
		shapeGameField = gameFieldShapeContainer.GetComponentsInChildren<Shape>().ToList();
	}

	//формируем список shape из стэка
	void InitStack(int _capacityStack, int _countMatchStack)
	{

		stackShapes = new List<Shape>(_capacityStack);

		//Удаляем все дочерние объекты
		for (int i = stackShapeContainer.transform.childCount - 1; i >= 0; i--)
		{
			// DestroyImmediate removes the old slots at once. Destroy would leave them as children
			// until the end of the frame, next to the new ones.
			DestroyImmediate(stackShapeContainer.transform.GetChild(i).gameObject);
		}

		currentSizeStack = 0;
		for (int i = 0; i < _capacityStack; i++)
		{
			// инстантиируем новый стэк
			GameObject clone = Instantiate(GameplayManager.Instance.prefabShapeStack,
			stackShapeContainer.transform.localPosition, Quaternion.AngleAxis(-90f, Vector3.forward)) as GameObject;
			Shape shapeClone = clone.GetComponent<Shape>();
			shapeClone.CanMoving = false;
			stackShapes.Add(shapeClone);

			// Only the first countMatchStack slots show a match, and never more than
			// capacityStack. With capacity 20 and count 5, slots 0–4 are filled, 15 are empty, and
			// the label reads "5/20".
			if (currentSizeStack < _countMatchStack)
			{
				shapeClone.match.gameObject.SetActive(true);
				currentSizeStack++;
			}
			else
			{
				shapeClone.match.gameObject.SetActive(false);
			}

			clone.transform.SetParent(stackShapeContainer.transform, false);
		}
	}


	// формируем список фигуршек решений
	void InitShapeSolution()
	{
		solutionsListShape = new List<List<Shape>>();

		// Each active Solution object is one accepted answer. Inactive ones are skipped by
		// GetComponentsInChildren.
		var solutions = solutionShapeContainer.GetComponentsInChildren<Solution>();

		foreach (var item in solutions)
		{
			var solution = item.GetComponentsInChildren<Shape>().ToList();
			solutionsListShape.Add(solution);
		}
	}

	//возвращает ссылку на свободную фигуру для добавления в стак
	public Shape GetFreePlaceInStack()
	{
		foreach (Shape item in stackShapes)
		{
			// Fills from the lowest index. Returns null when every slot holds a match.
			if (item.match.gameObject.activeSelf == false)
				return item;
		}
		return null;
	}

	//возвращает ссылку на последнюю фигуру в Стаке, если она заполнена
	public Shape GetLastShapeStack()
	{
		// Takes from the highest filled index, so the stack empties from the back and fills from
		// the front. Returns null when empty.
		for (int i = stackShapes.Count - 1; i >= 0; i--)
		{
			if (stackShapes[i].match.gameObject.activeSelf == true)
			{
				return stackShapes[i];
			}
		}

		return null;
	}

	// из Стека перемещает спичку на поле
	public void RemoveMatchFromStack(Shape toShape)
	{
		Shape shape = GetLastShapeStack();
		// With an empty stack nothing changes, and toShape stays without a match.
		if (shape != null)
		{
			shape.match.gameObject.SetActive(false);
			toShape.match.gameObject.SetActive(true);
			toShape.HasMatchStick = true;
			currentSizeStack--;

			GameplayManager.Instance.OnChangeSizeStack(currentSizeStack, stackShapes.Capacity);

			if (IsLevelComplete())
			{
				GameplayManager.Instance.OnLevelCompleted();
			}
		}
	}

	// перемещает спичку с поля в Стек
	public void AddMatchToStack(Shape fromAdding, Transform match)
	{
		Shape shape = GetFreePlaceInStack();

		// With a full stack the match stays on the board.
		if (shape != null)
		{
			shape.match.gameObject.SetActive(true);
			match.gameObject.SetActive(false);

			fromAdding.HasMatchStick = false;

			currentSizeStack++;
			GameplayManager.Instance.OnChangeSizeStack(currentSizeStack, stackShapes.Capacity);

			if (IsLevelComplete())
			{
				GameplayManager.Instance.OnLevelCompleted();
			}

		}
	}

	//сравнивает список в игровом поле на совпадение по указанному шаблону
	private bool IsLevelComplete()
	{
		bool isCompleted = false;

		foreach (var solutionItem in solutionsListShape)
		{
			bool has = true;
			foreach (var fieldItem in shapeGameField)
			{
				foreach (var solutionShape in solutionItem)
				{
					// Shapes are paired by GameObject name. A field shape with no same-named shape
					// in the solution is not checked.
					if (solutionShape.gameObject.name != fieldItem.gameObject.name)
						continue;

					if (!fieldItem.Equals(solutionShape))
					{
						has = false;
					}
				}
				if (!has)
				{
					//wrong combination
					break;
				}

			}

			// Any one matching solution completes the level. With no solutions the result is
			// always false.
			if (has)
			{
				isCompleted = true;
				break;
			}
		}

		return isCompleted;
	}
}

/*
 * Sets one chosen navigation field on every listed button to the same target button. OnEnable
 * applies this each time the object is enabled, and AssignKeys can also be called directly.
 */
using UnityEngine;

public class UIPanelSpecificButtonKeys : MonoBehaviour {
	
	public UIButtonKeys[] buttonKeysToUpdate;
	
	public enum Direction { Up, Down, Left, Right }
	public Direction direction;
	
	public UIButtonKeys target;
	
	void OnEnable() {
		if (target == null) {
			return;
		}
		
		AssignKeys();
	}
	
	public void AssignKeys() {
		if (target == null) {
			return;
		}
		
		for (int i = 0; i < buttonKeysToUpdate.Length; i++) {
			// Only the field picked by direction is overwritten; the other three keep their
			// values.
			switch (direction) {
			case Direction.Up:
				buttonKeysToUpdate[i].selectOnUp = target;
				break;
			case Direction.Down:
				buttonKeysToUpdate[i].selectOnDown = target;
				break;
			case Direction.Left:
				buttonKeysToUpdate[i].selectOnLeft = target;
				break;
			case Direction.Right:
				buttonKeysToUpdate[i].selectOnRight = target;
				break;
			}
		}
	}
}

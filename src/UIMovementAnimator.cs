/*
 * Slides a UI element onto or off the screen along one direction, using an easing curve over
 * animationDuration. StartUIMovement is the entry point: it cancels a running move, then starts
 * MoveHUDIn or MoveHUDOut. Each coroutine records the start position in defaultPosition. OnDisable
 * stops both coroutines and restores that position.
 */
using UnityEngine;
using System.Collections;

public class UIMovementAnimator : MonoBehaviour {

	public Canvas canvas;
	private Vector3 positionToComeBack;
	/// <summary>
	/// Set when a move starts; before the first move it is the zero vector, so an early disable
	/// snaps the element to its local origin.
	/// </summary>
	private Vector3 defaultPosition;
	public Direction direction;
	public UIAnimationType animationType;
	public AnimationCurve movementEasing;
	public float animationDuration;
	private bool isAnimating;


	void OnDisable () {
		OnInterruptOrDisableActions ();
	}

	void OnInterruptOrDisableActions () {
		RectTransform objRect = GetComponent<RectTransform>();
		// Stopping by name only works because the coroutines are also started by name.
		StopCoroutine ("MoveHUDIn");
		StopCoroutine ("MoveHUDOut");
		objRect.localPosition = defaultPosition;
		isAnimating = false;
	}

	public void StartUIMovement () {
		if (isAnimating) {
			OnInterruptOrDisableActions ();
		}

		if (animationType == UIAnimationType.EnterScreen) {
			StartEnterMovement ();
		} else {
			StartExitMovement ();
		}
	}

	void StartEnterMovement () {
		// The object is activated first because a coroutine cannot start on an inactive
		// GameObject.
		gameObject.SetActive(true);
		StartCoroutine ("MoveHUDIn");
	}

	void StartExitMovement () {
		StartCoroutine ("MoveHUDOut");
	}

	/// <summary>
	/// Right uses the element's screen x plus its width: at screen x 500 and width 200, target x is
	/// 700, while Left gives -700. Up and Down use 1.2 times the height on y and keep the current
	/// local position on the other axis.
	/// </summary>
	Vector2 GetOutOfScreenPosition () {
		RectTransform objRect = GetComponent<RectTransform>();
		float distance = 0f;
		Vector2 outOfScreenPosition = Vector2.zero;
		Vector3 screenPosition = Camera.main.WorldToScreenPoint (objRect.position);
		if (direction == Direction.Right) {
			distance = objRect.rect.width;
			outOfScreenPosition = new Vector2(screenPosition.x + distance, objRect.localPosition.y);
		}else if(direction == Direction.Left) {
			distance = objRect.rect.width;
			outOfScreenPosition = new Vector2(-screenPosition.x - distance, objRect.localPosition.y);
		} else if (direction == Direction.Up) {
			distance = (objRect.rect.height * 1.2f);
			outOfScreenPosition = new Vector2(objRect.localPosition.x, screenPosition.y + distance);
		} else if (direction == Direction.Down) {
			distance = (objRect.rect.height * 1.2f);
			outOfScreenPosition = new Vector2(objRect.localPosition.x, -screenPosition.y - distance);
		} 
		return outOfScreenPosition;
	}

	IEnumerator MoveHUDIn () {
		RectTransform objRect = GetComponent<RectTransform>();
		float _timer = 0.0f;
		float _duration = animationDuration;
		float acceleration = movementEasing.Evaluate(_timer/_duration);
		defaultPosition = objRect.localPosition;
		positionToComeBack = objRect.localPosition;
		
		objRect.localPosition = GetOutOfScreenPosition ();
		isAnimating = true;
		
		while(_timer < _duration){
			
			_timer += Time.deltaTime;
			acceleration = movementEasing.Evaluate(_timer/_duration);
			// Each frame moves the element by the curve's fraction of the remaining distance. With
			// a curve value of 0.5, half the gap closes that frame. If the duration is zero or
			// less, the loop never runs and the element stays off-screen.
			objRect.localPosition = Vector2.Lerp(objRect.localPosition, positionToComeBack, acceleration);
			
			yield return null;
		}
		isAnimating = false;
	}

	IEnumerator MoveHUDOut () {
		RectTransform objRect = GetComponent<RectTransform>();
		float _timer = 0.0f;
		float _duration = animationDuration;
		float acceleration = movementEasing.Evaluate(_timer/_duration);
		defaultPosition = objRect.localPosition;
		positionToComeBack = GetOutOfScreenPosition ();
	
		isAnimating = true;
		
		while(_timer < _duration){
			_timer += Time.deltaTime;
			acceleration = movementEasing.Evaluate(_timer/_duration);
			objRect.localPosition = Vector2.Lerp(objRect.localPosition, positionToComeBack, acceleration);
			
			yield return null;
		}
		// Deactivating triggers OnDisable, which also restores defaultPosition, so the element is
		// back in place for its next entry.
		gameObject.SetActive(false);
		objRect.localPosition = defaultPosition;
		isAnimating = false;
	}

	/// <summary>
	/// Moves the element off-screen at once with no animation, for example to prepare it for a
	/// later enter move.
	/// </summary>
	public void PlaceOutOfScreen () {
		RectTransform objRect = GetComponent<RectTransform> ();
		objRect.localPosition = GetOutOfScreenPosition ();
	}
}

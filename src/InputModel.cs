/*
 * Its Update body is empty, so it reads no input each frame.
 */
using UnityEngine;

public class InputModel : MonoBehaviour
{
	private void Update()
	{
	}
}

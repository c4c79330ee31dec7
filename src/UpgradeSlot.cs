/*
 * Data holder for one upgrade slot's image, star flag and consumed flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSlot : MonoBehaviour
{

	public Image slotImage;

	public bool isStar;

	public bool isConsumed;

}

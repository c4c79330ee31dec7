/*
 * Declares an empty view type with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;


public class TemplateView : MVCElement
{

}

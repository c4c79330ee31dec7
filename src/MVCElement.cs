/*
 * Base for components that reach the shared MVCApplication through app.
 */
using UnityEngine;


public class MVCElement  :  MonoBehaviour
{

	public MVCApplication app {get{ return MVCApplication.instance;}}
}

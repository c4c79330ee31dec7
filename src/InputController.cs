/*
 * Holds a string key-binding map; its input notification handler does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputController : MVCElement {

    public Dictionary<string, string> keyBindings;

    public void OnInputNotification(string validKey) 
    {
    }
}

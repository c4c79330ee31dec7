/*
 * Turns keyboard text typed each frame into input messages for the app, depending on the runtime
 * platform. On enable it binds a platform-specific handler to a private delegate and unbinds it on
 * disable, and Update calls whatever is bound. On platforms other than the two checked, nothing is
 * bound and no input is sent. A public flag, toggled by EnableKeyboard and DisableKeyboard, gates
 * forwarding.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeyboardView : MVCElement {
    public List<string> keyList;

    private OsInput osInput;
    private delegate void OsInput();
    public bool isKeyBoardEnabled = true;

    private void OnEnable() {
        if (Application.platform == RuntimePlatform.OSXEditor) {
            // Subscribing here and unsubscribing in OnDisable keeps the handler from being added
            // twice across enable cycles.
            osInput += MacInput;
        }
        else if (Application.platform == RuntimePlatform.WebGLPlayer) {
            osInput += WindowsInput;
        }
    }

    void OnDisable() {
        if (Application.platform == RuntimePlatform.OSXEditor) {
            osInput -= MacInput;
        }
        else if (Application.platform == RuntimePlatform.WebGLPlayer) {
            osInput -= WindowsInput;
        }
    }

    private void Update() {
        if (osInput != null) {
            osInput();
        }
    }

    void WindowsInput() {
        // Input.inputString holds every character typed this frame, so one message may carry
        // several characters.
        if (Input.anyKey && isKeyBoardEnabled && !string.IsNullOrEmpty(Input.inputString)) {
            SendInputMessage(Input.inputString);
        }
    }

    void MacInput() {
        if (isKeyBoardEnabled) { 
        }
    }

    public void EnableKeyboard() {
        isKeyBoardEnabled = true;
    }

    public void DisableKeyboard() {
        isKeyBoardEnabled = false;
    }

    void SendInputMessage(string validKey) {
        app.InputControllerNotify(validKey);
    }
}

// Stand-in for the native popup plug-in (MNPopup): a popup is logged, and nobody answers it.
using System;
using UnityEngine;

public class MNPopup
{
    readonly string title, message;
    public MNPopup(string title, string message) { this.title = title; this.message = message; }
    public void AddAction(string label, Action action) { }
    public void AddDismissListener(Action listener) { }
    public void Show() => Debug.Log("Popup: " + title + " " + message);
}

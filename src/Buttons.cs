/*
 * Serializable pair of a UI Button and a GameObject, editable in Unity's Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Buttons
{
	public Button button;

	public GameObject panelToOpen;
}

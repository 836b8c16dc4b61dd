/*
 * Serializable settings entries: a button-toggled bool with its label and bool callback, and a
 * slider with its float callback. The stored values, defaults and range are hidden in the
 * Inspector.
 */
using UnityEngine;
using Werewolf.Farm.Components;
using Werewolf.Farm;
using UnityEngine.UI;
using DG.Tweening;
using System;

[Serializable]
public class BoolsToSave
{
    public Button boolSwitchBttn;
    [HideInInspector] public bool boolToSave;
    [HideInInspector] public bool defaultBoolStatus;
    public Text boolOnOffText;
    public InteractionEvent bollFunctionToLoad;
}
[Serializable]
public class Sliders
{
    public Slider slider;
    [HideInInspector] public float sliderMinValue;
    [HideInInspector] public float sliderMaxValue;
    [HideInInspector] public float defaultSliderValue;
    public SliderEvent sliderFunction;
}

/*
 * Serializable holder of a sound value string plus focus, on and off flags, all hidden in the
 * Inspector.
 */
using System;
using UnityEngine;
using Werewolf.Farm;
using UnityEngine.Events;

[Serializable]
public class SoundValues
{
    [HideInInspector] public string soundVal; 
    [HideInInspector]public bool isFocus;
    [HideInInspector]public bool isOn;
    [HideInInspector]public bool isOff;


}

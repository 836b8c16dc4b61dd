/*
 * UnityEvent with a float argument, made serializable for Inspector wiring.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class SliderEvent : UnityEvent<float> { }

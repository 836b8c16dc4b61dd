/*
 * UnityEvent with a bool argument, made serializable for Inspector wiring.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class InteractionEvent : UnityEvent<bool> { }

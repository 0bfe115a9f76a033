/*
 * Gives a named class for a UnityEvent with two typed arguments.
 */
using UnityEngine.Events;

public class UnityDoubleParamEvent<T0, T1>: UnityEvent<T0, T1> {}

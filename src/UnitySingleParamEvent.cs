/*
 * Gives a named class for a UnityEvent with one typed argument.
 */
using UnityEngine.Events;

public class UnitySingleParamEvent<T>: UnityEvent<T> {}

/// <summary>
/// The default, NotSelected, is the state of new tasks data.
/// </summary>
public enum TasksState
{
	NotSelected, Selected, WaitingForNewTask
}

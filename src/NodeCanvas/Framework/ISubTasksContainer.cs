namespace NodeCanvas.Framework
{
    ///<summary>Provides an interface to a MonoBehaviour or Graph to provide it's Tasks in a generic way</summary>
    public interface ISubTasksContainer
    {
		Task[] GetTasks();
    }
}

namespace NodeCanvas.Framework
{
	///<summary>The interface used for containers that have a single Task assigned</summary>
	public interface ITaskAssignable
	{
		Task task {get;set;}
	}
}

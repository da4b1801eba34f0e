namespace NodeCanvas
{
	///<summary>An Execution Status</summary>
	public enum Status
	{
		///<summary>Failure executing</summary>
		Failure = 0,
		///<summary>Success executing</summary>
		Success = 1,
		///<summary>Running execution</summary>
		Running = 2,
		///<summary>Optional resting execution state</summary>
		Resting = 3,
		///<summary>Error</summary>
		Error = 4,
	}
}

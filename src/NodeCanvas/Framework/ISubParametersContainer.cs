namespace NodeCanvas.Framework
{
	///<summary>Implement as interface on any object that can be included in parsing and which contains specific parameters apart from tasks</summary>
	public interface ISubParametersContainer
	{
		///<summary>Return an array of BBParameters to be considered in runtime parameters sub parsing</summary>
		BBParameter[] GetIncludeParseParameters();
	}
}

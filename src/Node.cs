/// <summary>
/// One row of the records table: a player's name and points.
/// </summary>
[System.Serializable]
public class Node : ICloneable
{
	private string name;
	private int points;

	public Node(string name, int points)
	{
		this.name = name;
		this.points = points;
	}

	public string GetName()
	{
		return name;
	}

	public int GetPoints()
	{
		return points;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}
}

using UnityEngine;

/// <summary>
/// One row of the rating table. Its three text fields are assigned in the inspector.
/// </summary>
public class Record : MonoBehaviour
{
	// Ранг игрока (номер записи в рейтинге)
	[SerializeField]
	public UnityEngine.UI.Text rank;
	// Имя игрока
	[SerializeField]
	public UnityEngine.UI.Text nick;
	// Очки игрока
	[SerializeField]
	public UnityEngine.UI.Text points;

	// Метод установки ранга
	public void SetRank(string rank)
	{
		this.rank.text = rank;
	}

	// Метод установки имени
	public void SetName(string nick)
	{
		this.nick.text = nick;
	}

	// Метод установки очков
	public void SetPoints(int points)
	{
		this.points.text = points.ToString();
	}
}

using UnityEngine;
using System.Collections.Generic;

public class RecordNet
{
	private Node node;
	private Node[] records;
	// Если 10 значить не в топ 10
	public int position = 10;

	public RecordNet()
	{
		records = new Node[10];
	}

	// Конвертация массива объектов в массив объектов Node
	public Node[] ConvertArrayToNode(List<object> data)
	{
		int i = 0;
		// Each item is [name, points as string]. More than ten items, or non-numeric points,
		// throws.
		foreach(List<object> item in data)
		{
			records[i] = new Node((string)item[0], int.Parse((string)item[1]) );
			i++;
		}
		return records;
	}

	// Запиь позиции если игрок в топ 10
	public void SetPos(int pos)
	{
		position = pos;
	}
}

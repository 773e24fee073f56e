using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public class RecordLocal
{
	// Объект текущего игрока
	private Node node;
	// Сериализатор
	private BinaryFormatter formatter;
	// Row of the player in the table; 10 when outside the top ten
	public int position = 10;
	// Массив записей
	private Node[] records;
	// используется для нового файла
	private Node[] baseRec = new Node[10];
	// Путь к системе
	private string _path;

	public RecordLocal()
	{
		formatter = new BinaryFormatter();
		node = new Node(GlobalData.nick, GlobalData.yourPoints);
		_path = Path.Combine(Application.persistentDataPath, "records.dat");
	}

	// Десереализация записей
	public void DeserializeRecords()
	{
		// OpenOrCreate creates a missing file empty. An empty or unreadable file falls back to ten
		// empty slots.
		FileStream file = new FileStream(_path, FileMode.OpenOrCreate);
		try
		{
			records = (Node[])formatter.Deserialize(file);
		}
		catch
		{
			records = baseRec;
		}
		finally
		{
			file.Close();
		}
	}

	// Сериализация записей
	public void SerializeRecords()
	{
		// Create truncates first, so a failed Serialize leaves an empty file and the error is
		// swallowed.
		FileStream file = new FileStream(_path, FileMode.Create);
		try
		{
			formatter.Serialize(file, records);
		}
		catch{}
		finally
		{
			file.Close();
		}
	}

	// Сортировка рейтинга
	public void SortRecords()
	{
		// Inserts the player before the first record with fewer points and shifts the rest down
		// one. The tenth record drops off, and shifting stops at the first empty slot.
		Node curNode = null; Node nextNode = null;
		for(int i = 0; i < 10; i++)
		{
			// Если это все сдвиги, то он может быть null
			if(curNode != null)
			{
				// Создаем клонированный объект от местного
				if(records[i] != null)
				{
					nextNode = (Node)records[i].Clone();
				}
				else
				{
					nextNode = null;
				}
				// Сдвиг
				records[i] = (Node)curNode.Clone();
				// Переходим к следующей записи
				curNode = nextNode;
				if(curNode == null)
				{
					return ;
				}
			}
			// Что бы не сортировать до конца и запоминать первый переход места из топ 10
			else if(records[i] != null && records[i].GetPoints() < node.GetPoints())
			{
				curNode = (Node)records[i].Clone();
				records[i] = node;
				position = i;
			}
		}
	}

	// Управлeние сортировкой
	public Node[] ManageSort()
	{
		for(int i = 0; i < 10; i++)
		{
			// Если есть место вставляем
			if(records[i] == null)
			{
				// Requires DeserializeRecords first. A free slot is used only if the record above
				// has at least as many points; otherwise the table is sorted.
				if(i == 0 || records[i - 1].GetPoints() >= node.GetPoints())
				{
					records[i] = node;
					position = i;
					GlobalData.in10 = true;
					return records;
				}
				else
				{
					break;
				}
			}
		}
		// Если игрок не проходит в десятку, возвращаем записи без изменений
		if(records[9] != null && records[9].GetPoints() >= node.GetPoints())
		{
			return records;
		}
		// Сортируем
		SortRecords();
		GlobalData.in10 = true;
		return records;
	}
}

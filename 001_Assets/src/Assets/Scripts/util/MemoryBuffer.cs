using System;

// A growable array that is refilled in place (StartBufferWrite, Add..., EndBufferWrite) so that
// per-frame point lists allocate nothing once they have reached their working size.
public class MemoryBuffer<T>
{
	T[] data;
	int count;

	public MemoryBuffer(int capacity)
	{
		data = new T[capacity];
	}

	public int Count
	{
		get { return count; }
	}

	public T this[int index]
	{
		get { return data[index]; }
	}

	public void Add(T item)
	{
		if (count == data.Length)
		{
			Array.Resize(ref data, data.Length * 2 + 1);
		}
		data[count++] = item;
	}

	public void Clear()
	{
		count = 0;
	}

	public void RemoveAt(int index)
	{
		count--;
		Array.Copy(data, index + 1, data, index, count - index);
	}

	public void StartBufferWrite()
	{
		count = 0;
	}

	public int EndBufferWrite()
	{
		return count;
	}

	public T[] GetBufferData()
	{
		return data;
	}

	public void SetArray(T[] array, int length)
	{
		count = 0;
		for (int i = 0; i < length; i++)
		{
			Add(array[i]);
		}
	}

	public static void Copy(MemoryBuffer<T> source, MemoryBuffer<T> destination)
	{
		for (int i = 0; i < source.count; i++)
		{
			destination.Add(source.data[i]);
		}
	}
}

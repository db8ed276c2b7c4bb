/*
 * Keeps a running sum beside a queue of at most size samples, so the mean needs no loop. With size
 * 2, adding 1, 2 and 4 drops the 1 and gives 3.
 */
using System.Collections.Generic;

/// <summary>
/// Rolling mean of the last N samples; 0 while empty.
/// </summary>
public class AverageFloat
{
    private readonly int _size;
    private readonly Queue<float> _samples;
    private float _sum;

    public AverageFloat(int size)
    {
        // Sizes below 1 become 1.
        _size = size < 1 ? 1 : size;
        _samples = new Queue<float>(_size);
    }

    public float average
    {
        get { return _samples.Count == 0 ? 0 : _sum / _samples.Count; }
    }

    public void AddData(float value)
    {
        if (_samples.Count == _size)
        {
            _sum -= _samples.Dequeue();
        }
        _samples.Enqueue(value);
        _sum += value;
    }
}

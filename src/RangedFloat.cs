using System;

[Serializable]
public class RangedFloat
{
    public float minValue;
    public float maxValue;

    /// <summary>
    /// The value at aTime between the two: 0 gives minValue, 1 maxValue.
    /// </summary>
    public float Evaluate(float aTime)
    {
        return minValue + (maxValue - minValue) * aTime;
    }
}

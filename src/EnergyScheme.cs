/// <summary>
/// Four serializable energy schemes numbered from 1, so default(EnergyScheme), which is zero,
/// matches no member.
/// </summary>
[System.Serializable]
public enum EnergyScheme
{
    Linear = 1,
    Exponential = 2,
    Vary = 3,
    Gradual = 4,
}

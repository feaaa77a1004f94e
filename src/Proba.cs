using System;

/// <summary>
/// Type of Prob's unused private field.
/// </summary>
[Serializable]
public class Proba
{
}

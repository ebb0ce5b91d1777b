using UnityEngine;

public class ScriptableObjectWithGUID : ScriptableObject
{
    [ScriptableObjectId]
    [SerializeField] private string _id; // Field to store the unique identifier

    // Public getter for accessing the ID, but no setter, making it read-only from outside the class
    public string ID => _id;
}

/// <summary>
/// Empty marker attribute; it only tags fields such as _id.
/// </summary>
public class ScriptableObjectIdAttribute : PropertyAttribute
{
}

/// <summary>
/// Serializable pair of strings, a key and a value, that Unity can store.
/// </summary>
[System.Serializable]
public class UniTileProperty
{
    public string key;
    public string value;
}

namespace Example
{
    /// <summary>The items' UI prefabs for the shelves, the cauldron and the belt.</summary>
    public static class CraftingPrefabs
    {
        public static void Attach(GameData data)
        {
        }
    }
}

namespace Example
{
    /// <summary>The potions' prefabs: each potion asset gets its UI prefab and its effect.</summary>
    public static class PotionPrefabs
    {
        public static void Attach(GameData data)
        {
        }
    }
}

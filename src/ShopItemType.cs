namespace IxroLia
{
    /// <summary>
    /// ShopObj.Type. Types below Bottle are listed in the shop as they are (1 is an ordinary pack);
    /// the jar (Bottle), the month card (CloudService) and the one-yuan pack are kept apart.
    /// </summary>
    public enum ShopItemType
    {
        AdFreeDay = 2,
        Bottle = 3,
        CloudService = 4,
        OneRMB = 5
    }
}

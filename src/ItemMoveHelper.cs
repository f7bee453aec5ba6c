/*
 * IsCellSuit decides whether a cell holds an item that may take part in a move: it returns false
 * for a null cell, an empty cell or any of the listed item types, and true otherwise.
 */
namespace IxroLia
{
    public static class ItemMoveHelper
    {
        public static bool IsCellSuit(Cell cell)
        {
            if (cell == null) return false;
            Item item = cell.curItem;
            if (item == null) return false;

            ItemType type = item.GetItemType();
            // The check uses GetItemType, so each Fake type is listed by itself next to its plain
            // counterpart.
            if (type == ItemType.FakeCanToss
                || type == ItemType.FakeDuck
                || type == ItemType.FakePinata
                || type == ItemType.FakeSoda
                || type == ItemType.FakeSingleColorDoll
                || type == ItemType.FakeBlaster
                || type == ItemType.CanToss
                || type == ItemType.BigBird
                || type == ItemType.GiantPinata
                || type == ItemType.Doll
                || type == ItemType.SingleColorDoll
                || type == ItemType.Monster
                || type == ItemType.ColorMonster
                ) return false;
            return true;
        }
    }
}

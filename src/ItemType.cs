/// <summary>
/// The kind of an item used in a race, as ItemsAndMessages.useItemTypeList keeps them.
/// </summary>
public enum ItemType
{
}

/*
 * Chainable modifiers that set flags, state, entry direction or dialog on an item and return that
 * same item. WithFlags, AsDecoration and AsUseless only add bits to the existing flags,
 * WithoutFlags clears only the bits it is given, and WithState goes through SetState rather than
 * writing a field directly.
 */
using StorytellerEngine.Dialog;
using StorytellerEngine.GameEntities;

namespace StorytellerEngine.GameLibrary.DSL;

public static class ModifiersDSL
{
    public static T WithFlags<T>(this T item, ItemFlags flags) where T : Item
    {
        item.Flags |= flags;

        return item;
    }

    public static T WithEntryDirection<T>(this T item, RoomDirections dir) where T : Item
    {
        item.EntryDirection = dir;

        return item;
    }

    public static T WithoutFlags<T>(this T item, ItemFlags flags) where T : Item
    {
        // Clearing with the complement of the mask leaves every other flag as it was.
        item.Flags &= ~flags;

        return item;
    }
    public static T AsDecoration<T>(this T item) where T : Item
    {
        item.Flags |= ItemFlags.Fixed | ItemFlags.Silent;

        return item;
    }

    public static T AsUseless<T>(this T item) where T : Item
    {
        item.Flags |= ItemFlags.Fixed | ItemFlags.Useless;

        return item;
    }

    public static T WithState<T>(this T item, ItemState state) where T : Item
    {
        item.SetState(state);

        return item;
    }

    public static Actor WithDialog(this Actor actor, ActorDialog dialog)
    {
        actor.Dialog = dialog;

        return actor;
    }
}

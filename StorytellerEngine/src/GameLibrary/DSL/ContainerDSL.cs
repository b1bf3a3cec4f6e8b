using StorytellerEngine.GameEntities;

namespace StorytellerEngine.GameLibrary.DSL;

/// <summary>
/// Fluent extension methods that change a container and return it, so calls can be chained while
/// building a game.
/// </summary>
public static class ContainerDSL
{
    /// <summary>
    /// Returns the container rather than the item, so further container calls can follow.
    /// </summary>
    public static TContainer AddContainedItem<TContainer, TItem>(this TContainer container, TItem item)
        where TContainer : Container
        where TItem : Item
    {
        container.AddContent(item);

        return container;
    }

    public static TContainer WithContents<TContainer>(this TContainer container, params Item[] items)
        where TContainer : Container
    {
        // Items are added in the order given; a call with no items adds nothing.
        foreach (var item in items)
        {
            container.AddContent(item);
        }

        return container;
    }

    /// <summary>
    /// Turns this container into a surface. A surface is a flat container content are on top.
    /// </summary>
    public static TContainer ActAsSurface<TContainer>(this TContainer container) where TContainer : Container
    {
        // Only the closing, locking and inside flags are cleared, so other flags set earlier are
        // kept alongside the surface flags.
        container.Flags &= ~(ItemFlags.Closable | ItemFlags.Lockable | ItemFlags.InContainer);
        container.Flags |= ItemFlags.Fixed | ItemFlags.Silent | ItemFlags.OnContainer;

        return container;
    }

    /// <summary>
    /// Turn this container into a box. A box has walls and can be opened or closed.
    /// </summary>
    public static TContainer ActAsBox<TContainer>(this TContainer container) where TContainer : Container
    {
        // Assigns instead of combining, so every flag set before this call is replaced; call it
        // before IsLockable or ListInRoom.
        container.Flags = ItemFlags.Fixed | ItemFlags.Closable | ItemFlags.AnnounceOpenClosed | ItemFlags.Silent | ItemFlags.InContainer;

        return container;
    }

    /// <summary>
    /// Contents of the container become viewable to player. Used for boxes that exists in a room from the start.
    /// Respects the OpenClosed flag for item accessibility.
    /// </summary>
    public static TContainer ListInRoom<TContainer>(this TContainer container) where TContainer : Container
    {
        // Only the two silent flags are cleared, so the container's other flags stay.
        container.Flags &= ~(ItemFlags.Silent | ItemFlags.SilentContainer);

        return container;
    }

    /// <summary>
    /// Make the container act as a hider under the otherContainer.
    /// </summary>
    public static TContainer ActAsUnderHider<TContainer>(this TContainer container) where TContainer : Container
    {
        // Replaces all earlier flags as well; ListInRoom afterwards clears the two silent flags
        // again.
        container.Flags = ItemFlags.Fixed | ItemFlags.Silent | ItemFlags.SilentContainer | ItemFlags.UnderContainer;

        return container;
    }

    public static TContainer ActAsBehindHider<TContainer>(this TContainer container) where TContainer : Container
    {
        container.Flags = ItemFlags.Fixed | ItemFlags.Silent | ItemFlags.SilentContainer | ItemFlags.BehindContainer;

        return container;
    }

    /// <summary>
    /// Set the container to closed.
    /// </summary>
    public static TContainer IsClosed<TContainer>(this TContainer container) where TContainer : Container
    {
        // Sets the state only; the container is made closable separately, by IsClosable or
        // ActAsBox.
        container.SetState(ItemState.Closed);

        return container;
    }

    public static TContainer IsLocked<TContainer>(this TContainer container) where TContainer : Container
    {
        container.SetState(ItemState.Locked);

        return container;
    }

    public static TContainer IsClosable<TContainer>(this TContainer container) where TContainer : Container
    {
        container.Flags |= ItemFlags.Closable;

        return container;
    }
    public static TContainer IsLockable<TContainer>(this TContainer container) where TContainer : Container
    {
        container.Flags |= ItemFlags.Lockable;

        return container;
    }
}

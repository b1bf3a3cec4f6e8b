/*
 * Builds game entities from JSON descriptions embedded in an assembly. A static map from class
 * name to Item type, filled from the engine assembly and from any assembly registered later,
 * decides which "Type" values are allowed. LoadFrom deserializes each resource, creates and
 * registers the entity along with its nested contents, and queues any startingLocation. Only after
 * every resource has loaded is the queue drained, so a location defined in a later resource can
 * still be found.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StorytellerEngine.GameLibrary;

public static class GameEntityLoader
{
    /// <summary>
    /// Keyed by simple class name. If two registered assemblies share a name, the first
    /// registration wins and the later one is skipped.
    /// </summary>
    static Dictionary<string, Type> validGameEntities;

    static GameEntityLoader()
    {
        validGameEntities = new Dictionary<string, Type>();

        // The engine assembly's Item types are registered first. A game assembly adds its own
        // types by calling RegisterGameEntitySource.
        RegisterGameEntitySource<Engine>();
    }

    public static void RegisterGameEntitySource<T>()
    {
        foreach (var type in typeof(T).Assembly.GetTypes().Where(t => typeof(Item).IsAssignableFrom(t)))
        {
            if (!validGameEntities.ContainsKey(type.Name))
            {
                validGameEntities.Add(type.Name, type);
            }
        }
    }

    public static void LoadFrom<T>(this GameState game)
    {
        var resources = GameEntityHelpers.LoadAllGameEntitiesFromAssembly<T>().ToArray();
        var context = new LoadContext(game, typeof(T));

        foreach (var gameEntityJson in resources)
        {
            try
            {
                LoadGameEntity(context, gameEntityJson.Content);
            }
            catch (Exception ex)
            {
                // Wraps any failure with the resource name, so a single bad resource stops the
                // whole load.
                throw new InvalidOperationException("Could not load \"" + gameEntityJson.Name + "\"", ex);
            }
        }

        // Placement waits until here because the container named by startingLocation may come from
        // a resource that loads after the item.
        while (context.PlacementQueue.Count > 0)
        {
            var placement = context.PlacementQueue.Dequeue();
            var containerName = placement.Location;
            var itemToMove = placement.Item;
            var container = context.Game.Find<Container>(containerName);

            if (itemToMove is Actor actor)
            {
                // Actors move through EnterNewLocation. If the named container is not a Room, the
                // cast passes null.
                actor.EnterNewLocation(container as Room, RoomDirections.None);
            }
            else
            {
                container.AddContent(itemToMove);
            }
        }
    }

    private class LoadContext
    {
        public Queue<(string Location, Item Item)> PlacementQueue { get; } = new();

        public Type AssemblyType { get; }
        public GameState Game { get; }

        public LoadContext(GameState game, Type assemblyType)
        {
            Game = game;
            AssemblyType = assemblyType;
        }
    }

    private static Item LoadGameEntity(LoadContext context, string json)
    {
        var description = JsonConvert.DeserializeObject<GameEntityDescription>(json);

        return LoadGameEntity(context, description);
    }

    private static Item LoadGameEntity(LoadContext context, GameEntityDescription description)
    {
        if (!validGameEntities.ContainsKey(description.Type))
        {
            throw new NotSupportedException("Game Entity type " + description.Type + " is not supported or found!");
        }

        // With no explicit Id, the sdesc property becomes the id candidate and is made unique in
        // the same way as DSL-created items.
        var internalId = description.Id ?? context.Game.CreateUniqueInternalId(description.GetProperty("sdesc"));
        // Each registered type must have a constructor that takes the id string.
        var entity = (Item)Activator.CreateInstance(validGameEntities[description.Type], internalId);

        entity.CreateFromDescription(description);

        // A Door is a Room but goes down the item path, so it is added with AddItem rather than
        // AddRoom.
        if (entity is Room room and not Door)
        {
            var words = DSL.DSL.ParseNounsAndAdjectives(context.Game, description.Words);

            room.Words = words;
            context.Game.AddRoom(room);
        }
        else if (entity is Actor actor)
        {
            var words = DSL.DSL.ParseNounsAndAdjectives(context.Game, description.Words);

            actor.Words = words;

            // The dialog property names an embedded resource in the same assembly as the entity
            // JSON.
            var dialog = GameEntityHelpers.LoadActorDialogFromEmbeddedResource(context.AssemblyType, description.GetProperty("dialog"));

            actor.WithDialog(dialog);

            context.Game.AddActor(actor);
        }
        else
        {
            var words = DSL.DSL.ParseNounsAndAdjectives(context.Game, description.Words);

            context.Game.AddItem(entity, words);
        }

        var startingLocation = description.GetProperty("startingLocation");

        if (startingLocation != null)
        {
            context.PlacementQueue.Enqueue((startingLocation, entity));
        }

        // Child descriptions are loaded recursively and placed straight into this container,
        // unlike startingLocation, which waits for the queue.
        if (description.Contents?.Length > 0)
        {
            if (entity is not Container container)
            {
                throw new InvalidOperationException("Contents specified for non container item " + internalId);
            }

            foreach (var childDescription in description.Contents)
            {
                var childItem = LoadGameEntity(context, childDescription);

                container.AddContent(childItem);
            }
        }

        return entity;
    }
}

/*
 * Builds the whole world of a mansion adventure: a GameLib subclass supplies its info object, and
 * InitializeGameWorld fills the passed GameState with rooms, props, containers, actors and their
 * dialogs. One GameState instance goes to each area builder in turn: shared outdoor and indoor
 * scenery first, then the ground floor, cellar, second floor, garden and cemetery. Objects are
 * made with fluent DSL calls that nest contents inside rooms, containers and actors, while some
 * typed items are created with no location at all. Actor dialogs are read from resources embedded
 * in this assembly through a single helper.
 */
using StorytellerEngine;
using StorytellerEngine.Dialog;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary;
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.Parser;
using BradfordMansion.Game.Actors;
using BradfordMansion.Game.Items;
using BradfordMansion.Game.Rooms.Cemetery;
using BradfordMansion.Game.Items.Cemetery;
using BradfordMansion.Game.Rooms.Garden;
using BradfordMansion.Game.Items.Garden;
using BradfordMansion.Game.Rooms.GroundFloor;
using BradfordMansion.Game.Items.GroundFloor;
using BradfordMansion.Game.Rooms.SecondFloor;
using BradfordMansion.Game.Items.SecondFloor;
using BradfordMansion.Game.Rooms.Cellar;
using BradfordMansion.Game.Items.Cellar;

namespace BradfordMansion.Game
{
    /// <summary>
    /// Overrides two members of GameLib, Info and InitializeGameWorld; the private builders below
    /// keep no state of their own, so everything they create lives in the GameState argument.
    /// </summary>
    public class Game : GameLib
    {
        /// <summary>
        /// A get-only auto-property with an initializer, so one GameInfo is created when the Game
        /// is constructed and the same instance is returned on every read.
        /// </summary>
        public override IGameInformation Info { get; } = new GameInfo();

       
        /// <summary>
        /// Every builder receives the same GameState, so all rooms, items and actors land in one
        /// world; the method returns nothing and only adds to that state.
        /// </summary>
        public override void InitializeGameWorld(GameState game)
        {
            // Shared scenery is registered before any room exists, so it is already in the state
            // when the first area builder runs.
            InitializeCommonItems(game);
            InitializeGroundFloor(game);
            InitializeCellar(game);
            InitializeSecondFloor(game);
            InitializeGarden(game);
            InitializeCemetery(game);
        }
        /// <summary>
        /// Registers six pieces of generic scenery through game.MakeCommonItem rather than placing
        /// them in a room: ground, sky and clouds carry ItemFlags.Outside, wall, ceiling and floor
        /// carry ItemFlags.Inside, and all six carry ItemFlags.Fixed.
        /// </summary>
        private void InitializeCommonItems(GameState game)
        {
            // CreateSimpleItem takes the game, a name, a description and a word string; the flag
            // values are combined with | so the ground gets three flags in one WithFlags call.
            game.MakeCommonItem(DSL.CreateSimpleItem(game, "ground", "The ground is hard and cold here.", "ground").WithFlags(ItemFlags.Outside | ItemFlags.DontListProperName | ItemFlags.Fixed));
            game.MakeCommonItem(DSL.CreateSimpleItem(game, "sky", "The sky is dark and covered in clouds. Rain can start any minute now.", "sky").WithFlags(ItemFlags.Outside | ItemFlags.DontListProperName | ItemFlags.DontRenderDescription | ItemFlags.Fixed));
            // In this word string the words before the comma (dark, rain) sit apart from those
            // after it (cloud, clouds), the same split seen in strings such as "wide red, stairs
            // carpet staircase"; the ground and sky strings have no comma.
            game.MakeCommonItem(DSL.CreateSimpleItem(game, "clouds", "The clouds look like rainclouds. Rain can start any minute now.", "dark rain,cloud clouds").WithFlags(ItemFlags.Outside | ItemFlags.DontListProperName | ItemFlags.DontRenderDescription | ItemFlags.Fixed));
            game.MakeCommonItem(DSL.CreateSimpleItem(game, "wall", "They are just walls.", "wall walls").WithFlags(ItemFlags.Inside | ItemFlags.Fixed | ItemFlags.Decoration));
            // The ceiling shares ItemFlags.DontRenderDescription with the sky and clouds; the
            // ground, wall and floor lack it, and only the three indoor items carry
            // ItemFlags.Decoration.
            game.MakeCommonItem(DSL.CreateSimpleItem(game, "ceiling", "The ceiling is high up and you cannot reach it. Also, it doesn't really look too interesting.", "ceiling roof").WithFlags(ItemFlags.Inside | ItemFlags.Fixed | ItemFlags.DontRenderDescription | ItemFlags.Decoration));
            game.MakeCommonItem(DSL.CreateSimpleItem(game, "floor", "The floor you walk on.", "floor").WithFlags(ItemFlags.Inside | ItemFlags.Fixed | ItemFlags.Decoration));
        }
        /// <summary>
        /// The resource name is built from three nameof expressions plus the file name, so
        /// "gardener.acd" becomes "BradfordMansion.Game.Actors.gardener.acd"; renaming the
        /// namespace segment, this class or the Actors namespace changes the name looked up, and
        /// the embedded files must match it. GetManifestResourceStream returns null when no
        /// resource has that exact, case-sensitive name, and that null goes straight to
        /// ActorDialog.Load.
        /// </summary>
        private ActorDialog LoadActorDialogFromEmbeddedResource(string name)
        {
            return ActorDialog.Load(typeof(Game).Assembly.GetManifestResourceStream($"{nameof(BradfordMansion)}.{nameof(Game)}.{nameof(Actors)}.{name}"));
        }
        /// <summary>
        /// Cellar rooms are added with game.AddRoom(new ...), and their contents are chained onto
        /// the returned room with AddContainedItem.
        /// </summary>
        private void InitializeCellar(GameState game)
        {
            // The trapdoor gets its own word string "cellar, trapdoor" but is placed in no room
            // here; the result of the call is discarded.
            DSL.CreateItem<CellarTrapdoor>(game, "cellar, trapdoor");

            // The cellar itself holds only the light switch.
            game.AddRoom(new Cellar()).AddContainedItem(DSL.CreateItem<CellarLightSwitch>(game));
            // The larder holds two things: ice blocks as a plain prop flagged NotMovable, and the
            // typed MeatSlab item.
            game.AddRoom(new Larder()).AddContainedItem(DSL.CreateProp(game, "ice blocks", "Large blocks of ice that help keep the larder cool, even in the summer.", "large ice, block cube ice").WithFlags(ItemFlags.NotMovable)).AddContainedItem(DSL.CreateItem<MeatSlab>(game));
            // MeatPiece is created without a location, as SmallSackOfPotatoes and
            // DruggedWineBottle are below; each follows the room that holds the related MeatSlab,
            // Potatoes or WineBottle.
            DSL.CreateItem<MeatPiece>(game);
            game.AddRoom(new RootCellar()).AddContainedItem(DSL.CreateItem<Potatoes>(game));
            DSL.CreateItem<SmallSackOfPotatoes>(game);
            // The wine cellar door is made before the WineCellar room and, like the trapdoor, is
            // attached to nothing here.
            DSL.CreateItem<WineCellarDoor>(game, "wine cellar, door");
            game.AddRoom(new WineCellar()).AddContainedItem(DSL.CreateItem<WineBottle>(game));
            DSL.CreateItem<DruggedWineBottle>(game);
        }
        /// <summary>
        /// Cemetery rooms are made with DSL.CreateRoom&lt;T&gt;(game) rather than game.AddRoom;
        /// three rooms are built, with MausoleumDoor created unplaced between the last two.
        /// </summary>
        private void InitializeCemetery(GameState game)
        {
            // The first mausoleum prop only points east and is flagged DontRenderDescription; the
            // grave is Scenery with four nouns (grave, gravestone, tomb, tombstone) in its word
            // string.
            DSL.CreateRoom<Cemetery>(game)
                .AddContainedItem(DSL.CreateProp(game, "mausoleum", "The mausoleum is to the east of here.", "mausoleum").WithFlags(ItemFlags.DontRenderDescription))
                .AddContainedItem(DSL.CreateProp(game, "grave", "Looks like a normal grave to me.", "grave gravestone tomb tombstone").WithFlags(ItemFlags.Scenery));

            // The verbatim @ string keeps its line breaks and leading tabs inside the description
            // text, and the {white}...{} markers are passed to CreateProp as part of that text;
            // WithEntryDirection(RoomDirections.East) is set on this prop.
            DSL.CreateRoom<FrontOfMausoleum>(game).AddContainedItem(DSL.CreateProp(game, "mausoleum", @"The mausoleum seems to be the only such building in the
						entire cemetery. It was built in the style of an ancient greek temple with pillars on
						the front and a large pediment on top.
						On the pediment the text {white}Bradford Family{} is
						painted in black letters.", "bradford family, mausoleum").WithFlags(ItemFlags.Scenery).WithEntryDirection(RoomDirections.East));

            // The mausoleum door has no container here; its result is discarded like the other
            // unplaced items.
            DSL.CreateItem<MausoleumDoor>(game);

            // Nesting follows the parentheses: calls on an item inside an argument attach to that
            // item, and calls after its closing parenthesis continue on the room. So the room
            // directly holds 18 things: 15 crypts in three walls of five, FifthNorthernCryptInside
            // and two props, while MasterBedroomKey and the CryptNote sit inside
            // FifthNorthernCryptInside. The note is made Movable and has DontListInRoomDescription
            // removed by WithoutFlags; the bouquet text places it before that same fifth northern
            // crypt.
            DSL.CreateRoom<Mausoleum>(game)
                .AddContainedItem(DSL.CreateItem<FirstNorthernCrypt>(game))
                .AddContainedItem(DSL.CreateItem<SecondNorthernCrypt>(game))
                .AddContainedItem(DSL.CreateItem<ThirdNorthernCrypt>(game))
                .AddContainedItem(DSL.CreateItem<FourthNorthernCrypt>(game))
                .AddContainedItem(DSL.CreateItem<FifthNorthernCrypt>(game))
                .AddContainedItem(DSL.CreateItem<FifthNorthernCryptInside>(game)
                    .AddContainedItem(DSL.CreateItem<MasterBedroomKey>(game))
                    .AddContainedItem(DSL.CreateReadableProp(game, "CryptNote", "note", "A dirty piece of paper with some text on it.", "The note reads: Key to be used only in utmost emergency, in the case of unforeseen circumstances!", "note").WithFlags(ItemFlags.Movable).WithoutFlags(ItemFlags.DontListInRoomDescription)))
                .AddContainedItem(DSL.CreateItem<FirstEasternCrypt>(game))
                .AddContainedItem(DSL.CreateItem<SecondEasternCrypt>(game))
                .AddContainedItem(DSL.CreateItem<ThirdEasternCrypt>(game))
                .AddContainedItem(DSL.CreateItem<FourthEasternCrypt>(game))
                .AddContainedItem(DSL.CreateItem<FifthEasternCrypt>(game))
                .AddContainedItem(DSL.CreateItem<FirstSouthernCrypt>(game))
                .AddContainedItem(DSL.CreateItem<SecondSouthernCrypt>(game))
                .AddContainedItem(DSL.CreateItem<ThirdSouthernCrypt>(game))
                .AddContainedItem(DSL.CreateItem<FourthSouthernCrypt>(game))
                .AddContainedItem(DSL.CreateItem<FifthSouthernCrypt>(game))
                .AddContainedItem(DSL.CreatePropWithId(game, "MausoleumFlowers", "funerary bouquet", "The funerary bouquet is on the floor in front of the fifth crypt on the north. It has white lillies and roses and some green leaves in between.", "funerary fresh, bouquet flower flowers"))
                .AddContainedItem(DSL.CreatePropWithId(game, "MausoleumCrypts", "crypts", "There are 15 crypts here, five on the northern wall, five on the eastern wall and five on the southern wall. If you want to take a closer look, tell me which one you want to examine.", "crypts"));

        }
        /// <summary>
        /// The garden area has five rooms, two actors each carrying an item, and three unplaced
        /// typed items (GardenGateKey, GardenGate, ShedDoor).
        /// </summary>
        private void InitializeGarden(GameState game)
        {
            // The qualified name picks the Garden type from the Rooms.Garden namespace for the
            // room.
            DSL.CreateRoom<Rooms.Garden.Garden>(game);
            // The gardener is made with DSL.CreateItem, given gardener.acd as its dialog, and
            // holds the ShedDoorKey in its own contents before being attached to the room with
            // AddActor. The vegetables prop is flagged TakeableInDark.
            DSL.CreateRoom<VegetableGarden>(game)
                .AddActor(DSL.CreateItem<Gardener>(game)
                    .WithDialog(LoadActorDialogFromEmbeddedResource("gardener.acd"))
                    .AddContainedItem(DSL.CreateItem<ShedDoorKey>(game)))
                .AddContainedItem(DSL.CreateProp(game, "vegetables", @"There are a lot of vegetables here, beetroot, cucumbers, just to mention a few.
						The garden is well kept and organized.", "vegetable vegetables beetroot cucumber").WithFlags(ItemFlags.TakeableInDark));

            // GardenGateKey is created with no holder; nothing in this method places it.
            DSL.CreateItem<GardenGateKey>(game);

            DSL.CreateRoom<SouthGarden>(game);
            // The gate is created after SouthGarden but is not added to it.
            DSL.CreateItem<GardenGate>(game);

            // The dog gets dog.acd as its dialog and holds the Shovel, the same pattern the
            // gardener uses with its key.
            DSL.CreateRoom<FrontOfShed>(game)
                .AddContainedItem(DSL.CreateProp(game, "shed", "It's a wooden garden shed with a door.", "wooden wood garden, shed"))
                .AddActor(DSL.CreateItem<Dog>(game)
                    .WithDialog(LoadActorDialogFromEmbeddedResource("dog.acd"))
                    .AddContainedItem(DSL.CreateItem<Shovel>(game)));

            // ShedDoor stays unplaced, between FrontOfShed and InsideShed.
            DSL.CreateItem<ShedDoor>(game);

            // The shelf is a Scenery and Fixed surface with nothing on it, as its text says; the
            // Crowbar is chained after the shelf's closing parenthesis, so it lies in the room
            // itself.
            DSL.CreateRoom<InsideShed>(game)
                .AddContainedItem(DSL.CreateContainer(game, "wooden shelf", "Wooden shelves line the walls of the shed, but they are empty.", "wood wooden, shelf shelves")
                    .WithFlags(ItemFlags.Scenery | ItemFlags.Fixed)
                    .ActAsSurface())
                .AddContainedItem(DSL.CreateItem<Crowbar>(game));
        }
        /// <summary>
        /// The ground floor uses game.AddRoom&lt;T&gt;(), game.AddRoom(new T()), AddContainedItem
        /// and WithContents, which takes several items in one call, side by side.
        /// </summary>
        private void InitializeGroundFloor(GameState game)
        {
            // The doormat carries both Fixed and Movable. The mansion prop receives four word
            // strings (mansion, brick, sandstone, windows), so that one object answers to each of
            // those nouns, and it has RoomDirections.NorthEast as its entry direction.
            game.AddRoom<FrontOfMansion>()
                .WithContents(
                    DSL.CreateItem<MansionDoorBell>(game),
                    DSL.CreateSimpleItem(game, "doormat", "A furry doormat that is affixed in front of the door.", "mat doormat").WithFlags(ItemFlags.Fixed | ItemFlags.Movable),
                    DSL.CreateProp(game, "gothic motif", @"Mostly on the sides of the windows there is some flower like pattern used, that is
						typical of houses that use gothic motif. Hidden amongst these flowers are some faces, grotesque, painful expressions on them.", "gothic victorian, motif element elements").WithFlags(ItemFlags.NotMovable),
                    DSL.CreateProp(game, "tower", @"The tower is on the right side of the mansion (from where you are standing). It seems to house a single
						room only, as far as you can tell.", "mansion, tower").WithFlags(ItemFlags.NotMovable),
                    DSL.CreateProp(game, "mansion", @"The mansion is a two story building with a tower.
						The outside is mostly red brick, with probably white sandstone used for decorating the
						facade. There are many windows. The style it was built in suggest a late 18th century
						origin. It has some gothic and victorian motif mixed on the outside.", "mansion", "red, brick", "white, sandstone stone", "window windows").WithFlags(ItemFlags.NotMovable).WithEntryDirection(RoomDirections.NorthEast));

            // The door and gate are created with no location; their results are discarded.
            DSL.CreateItem<MansionDoor>(game);
            DSL.CreateItem<MansionGate>(game);

            // The foyer is kept in a local because its actor and two props are added in separate
            // statements below.
            Foyer foyer = game.AddRoom(new Foyer());
            // The butler is registered with game.AddActor, with "butler" passed in
            // previousGameVersionIds, given butler.acd, and placed in the foyer with
            // RoomDirections.North. The maid follows the same pattern, while the gardener, dog and
            // Lord Bradford are made with DSL.CreateItem.
            foyer.AddActor(game.AddActor(new Butler(), previousGameVersionIds: new[] { "butler" }).WithDialog(LoadActorDialogFromEmbeddedResource("butler.acd")), RoomDirections.North);

            // This text and word string mirror the stairs on the second-floor landing, which
            // instead lead downstairs.
            foyer.AddContainedItem(DSL.CreateProp(game, "stairs", "Wide wooden stairs lead upstairs. They are covered with a red carpet.", "wide red, stairs carpet staircase"));
            foyer.AddContainedItem(DSL.CreateProp(game, "panels", "The walls are covered with wooden panels. They are made from some sort of dark red wood (or maybe it's the oil that gives it this dark look).", "wood wooden, panel panels"));

            // The three typed paintings share the nouns "painting paintings" and differ only by
            // the size word before the comma. The chair comes from CommonItemsDSL with the id
            // DiningHallChair, and the GlassCabinet holds both the CarvingKnife and the
            // GlassCabinetHinge.
            game.AddRoom(new DiningHall()).WithContents(
                DSL.CreateItem<DiningHallLargePainting>(game, "large, painting paintings"),
                DSL.CreateItem<DiningHallMediumPainting>(game, "medium, painting paintings"),
                DSL.CreateItem<DiningHallSmallPainting>(game, "small, painting paintings"),
                DSL.CreateProp(game, "table", "The dining table is made of maple wood, and looks pretty sturdy and heavy. It is a very long, and sits probably about 20 people.", "dining, table"),
                CommonItemsDSL.CreateChair(game, "DiningHallChair", "chair", "A simple wooden chair.", "wood wooden, chair"),
                DSL.CreateItem<GlassCabinet>(game).WithContents(
                    DSL.CreateItem<CarvingKnife>(game),
                    DSL.CreateItem<GlassCabinetHinge>(game)
                    )
                );

            // SharpenedCarvingKnife is created unplaced, right after the room whose cabinet holds
            // the CarvingKnife.
            DSL.CreateItem<SharpenedCarvingKnife>(game);

            // The cupboard and the drawer are closed boxes (ActAsBox().IsClosed()) holding the Cup
            // and the Knifesharpener, and the sink is a surface. The tap is an engine WaterTap
            // built by the factory lambda, which receives the id "KitchenTap"; its word string is
            // passed as a one-element array.
            game.AddRoom(new Kitchen()).AddContainedItem(DSL.CreateContainer(game, "kitchen cupboard", "A standard issue white kitchen cupboard (you know the one that gets added to houses where people have no say in what kind of cupboards they want).", "standard issue kitchen, cupboard")
            .ActAsBox()
            .IsClosed()
            .AddContainedItem(DSL.CreateItem<Cup>(game))
            ).AddContainedItem(DSL.CreateContainer(game, "kitchen drawer", "A wooden drawer", "wooden kitchen, drawer")
            .ActAsBox()
            .IsClosed()
            .AddContainedItem(DSL.CreateItem<Knifesharpener>(game))
            ).AddContainedItem(DSL.CreateContainer(game, "sink", "Kitchen sink with a tap.", "kitchen,sink")
            .ActAsSurface()
            .AddContainedItem(CommonItemsDSL.CreateCommonItem<StorytellerEngine.GameEntities.CommonItems.WaterTap>(game, "KitchenTap", "tap", "An ordinary water tap", new[] { "hot cold,tap watertap" }, (id) => new StorytellerEngine.GameEntities.CommonItems.WaterTap(id))));

            // Both cup variants are created without a location; the kitchen holds the Cup and a
            // tap, and the toilet holds a soap bar.
            DSL.CreateItem<CupOfWater>(game);
            DSL.CreateItem<CupOfSoapWater>(game);

            // The box gets Fixed | DontListInRoomDescription and then ListInRoom(), in that order,
            // and holds the SmallSack. The label is a readable prop with two texts, "It says" and
            // "It reads", each wrapping the message in DSL.Quote through string interpolation.
            game.AddRoom(new SittingRoom())
                .AddContainedItem(DSL.CreateContainer(game, "box", "A simple cardboard box, with a label attached.", "cardboard, box").WithFlags(ItemFlags.Fixed | ItemFlags.DontListInRoomDescription).ActAsBox().IsClosed().ListInRoom()
                    .AddContainedItem(DSL.CreateItem<SmallSack>(game)))
                .AddContainedItem(DSL.CreateReadableProp(game, "label", "A label that is attached to the box. There is something written on it.", $"It says: {DSL.Quote}Please pack everything that is fragile into these cloth sacks for better protection!{DSL.Quote}", $"It reads: {DSL.Quote}Please pack everything that is fragile into these cloth sacks for better protection!{DSL.Quote}", "label"));

            // Same pattern as the butler: game.AddActor with the extra id "maid", then maid.acd,
            // then AddActor on the GreatHall, here without a direction.
            game.AddRoom(new GreatHall()).AddActor(game.AddActor(new Maid(), previousGameVersionIds: new[] { "maid" }).WithDialog(LoadActorDialogFromEmbeddedResource("maid.acd")));

            // WithContents nests here as well: the sink is a surface holding the SmallSoapBar and
            // a second WaterTap with the id "ToiletTap", and the toilet and seat are decorations
            // beside it. The toilet alone gets a handler for Verbs.Use.
            game.AddRoom(new Toilet())
                .WithContents(DSL.CreateContainer(game, "toilet sink", "A white toilet sink with a tap.", "toilet,sink")
                .ActAsSurface()
                .WithContents(
                DSL.CreateItem<SmallSoapBar>(game)
                , CommonItemsDSL.CreateCommonItem<StorytellerEngine.GameEntities.CommonItems.WaterTap>(game, "ToiletTap", "tap", "An ordinary water tap", new[] { "hot cold, tap watertap" }, (id) => new StorytellerEngine.GameEntities.CommonItems.WaterTap(id))
                )
                , DSL.CreateItemWithId(game, "ToiletToilet", "toilet", "A white porcelain toilet.", "white porcelain, toilet").AsDecoration().On(StorytellerEngine.Parser.Dictionary.Verbs.Use, () =>
                {
                    // The lambda captures the game parameter and reaches game.Context.Engine when
                    // the handler runs, not when the world is built.
                    game.Context.Engine.Say("It would be inappropriate to use someone else's toilet when you are on a business visit. Besides, you don't even have to go.");
                    // Returns true after the message; the handler changes no state.
                    return true;
                })
                , DSL.CreateItemWithId(game, "ToiletSeat", "toilet seat", "Marble textured toilet seat. Really neat.", "marble textured toilet, seat").AsDecoration());
            // The cupboard is a closed box holding the WineCellarKey, named with its
            // Items.GroundFloor prefix, and the glass table is a surface holding the WineGlass.
            game.AddRoom(new Salon())
                .AddContainedItem(DSL.CreateContainer(game, "cupboard", "An antique cupboard made out of maplewood.", "maple maplewood ornate antique,cupboard")
                       .ActAsBox()
                       .IsClosed()
                       .AddContainedItem(DSL.CreateItem<Items.GroundFloor.WineCellarKey>(game))
                    )
                .AddContainedItem(DSL.CreateContainer(game, "glass table", "A glass table to serve drinks.", "glass, table")
                    .ActAsSurface()
                    .AddContainedItem(DSL.CreateItem<WineGlass>(game)))
                .AddContainedItem(DSL.CreateProp(game, "window", "Through the window you can see a dark forest.", "window"));

            // The two filled-glass variants are created unplaced, after the room that holds the
            // empty WineGlass.
            DSL.CreateItem<WineGlassWithWine>(game);
            DSL.CreateItem<WineGlassWithDruggedWine>(game);

            // The notice board receives two word strings, "notice,board" and "notice", is
            // NotMovable | Fixed, and holds the yellow and pink notes its text mentions. The shelf
            // is an empty surface, and the books are a NotMovable, Scenery container.
            game.AddRoom(new Library()).AddContainedItem(DSL.CreateContainer(game, "notice board", "A notice board that can be used to attach small note papers to. Currently there is a yellow and a pink note there.", "notice,board", "notice")
                .WithFlags(ItemFlags.NotMovable | ItemFlags.Fixed)
                .AddContainedItem(DSL.CreateItem<YellowNote>(game))
                .AddContainedItem(DSL.CreateItem<PinkNote>(game))
                ).AddContainedItem(DSL.CreateContainer(game, "wooden shelf", "Wooden shelves line the walls of the library room, filled with thousands of books.", "wood wooden, shelf shelves")
                .WithFlags(ItemFlags.NotMovable | ItemFlags.Fixed)
                .ActAsSurface()
                ).AddContainedItem(DSL.CreateContainer(game, "book", "Random books of fiction, history, cooking, housekeeping - nothing that would really help you find the will.", "book books")
                .WithFlags(ItemFlags.NotMovable | ItemFlags.Scenery));


            // The workshop holds only the breaker box and its keypad, both typed items.
            game.AddRoom(new Workshop())
                .AddContainedItem(DSL.CreateItem<CircuitBreakerBox>(game))
                .AddContainedItem(DSL.CreateItem<CircuitBreakerKeypad>(game));

            // The shelves are a surface carrying CarrotSeeds. The cardboard box is closed, takes
            // Fixed | TakeableInDark after ActAsBox().IsClosed(), and holds the CircuitBreaker.
            game.AddRoom(new Pantry())
                .AddContainedItem(DSL.CreateContainer(game, "shelves", "The pantry shelves are mostly cleared out and empty, only a few things remain.", "pantry, shelf shelves")
                    .ActAsSurface()
                    .AddContainedItem(DSL.CreateItem<CarrotSeeds>(game))
                    )
                .AddContainedItem(DSL.CreateContainer(game, "cardboard box", "A plain cardboard box, with a black thunder symbol printed on the side", "cardboard, box")
                    .ActAsBox()
                    .IsClosed()
                    .WithFlags(ItemFlags.Fixed | ItemFlags.TakeableInDark)
                    .AddContainedItem(DSL.CreateItem<CircuitBreaker>(game))
                    );

            // The terrace holds only two descriptive props; the glass wall text mentions a glass
            // door leading south.
            game.AddRoom(new Terrace())
                .AddContainedItem(DSL.CreateProp(game, "wooden deck", "Nothing special about that, just a wooden deck that you could find in any terrace.", "wooden, deck"))
                .AddContainedItem(DSL.CreateProp(game, "glass wall", "The southern wall of the terrace is covered in glass. It would seem this was added to the mansion at a later point, probably this was an open terrace before that. A glass door is in the middle that leads south to the gardens.", "glass, wall glass"));

            // TerraceDoor is created unplaced; the TerraceKey is made in the butler's bedside
            // drawer on the second floor.
            DSL.CreateItem<TerraceDoor>(game);

            // The ids here use a "MaidsRoom_" prefix with an underscore. The blanket acts as an
            // under-hider and is Fixed, and the cupboard is closed, lockable and locked with
            // nothing inside. The drawer is nested inside the bedside table and holds the
            // SleepingPill.
            game.AddRoom(new MaidsRoom()).AddContainedItem(CommonItemsDSL.CreateBed(game, "MaidsRoom_Bed", "bed", "A narrow bed covered with a gray blanket.", "narrow, bed"))
                .AddContainedItem(DSL.CreateContainerWithId(game, "MaidsRoom_Blanket", "blanket", "An ordinary gray blanket", "gray, blanket").ActAsUnderHider().WithFlags(ItemFlags.Fixed))
                .AddContainedItem(DSL.CreateContainerWithId(game, "MaidsRoom_Cupboard", "large cupboard", "A large wooden cupboard, probably serves to store the clothes or other personal things of the maid.", "large, cupboard")
                       .ActAsBox()
                       .IsClosed()
                       .IsLockable()
                       .IsLocked()
                    )
                .AddContainedItem(DSL.CreateContainerWithId(game, "MaidsRoom_BedsideTable", "bedside table", "A little bedside table. There is a single drawer in it.", "little bedside, table")
                    .ActAsSurface()
                    .AddContainedItem(DSL.CreateContainerWithId(game, "MaidsRoom_BedsideTableDrawer", "bedside table drawer", "A simple wooden drawer.", "drawer")
                       .ActAsBox()
                       .IsClosed()
                       .AddContainedItem(DSL.CreateItem<SleepingPill>(game))
                   )
               );

        }
        /// <summary>
        /// Several second-floor rooms repeat the same furniture (bed, blanket, cupboard, bedside
        /// table, drawer), so each piece gets a distinct id through the WithId builders, prefixed
        /// with its room name.
        /// </summary>
        private void InitializeSecondFloor(GameState game)
        {
            // The landing is kept in a local and given its two props in separate statements.
            SecondFloorLanding secondFloorLanding = DSL.CreateRoom<SecondFloorLanding>(game);
            secondFloorLanding.AddContainedItem(DSL.CreateProp(game, "stairs", "Wide wooden stairs lead downstairs. They are covered with a red carpet.", "wide red, stairs carpet staircase"));
            // The corridors prop names both the east and the west corridor in its word string.
            secondFloorLanding.AddContainedItem(DSL.CreateProp(game, "corridors", "A corridor leads both to the east and to the west from here.", "east west, corridor corridors"));

            // Here the blanket is a Movable prop, while in the west, east and butler's bedrooms it
            // is a container acting as an under-hider. Lord Bradford is made with DSL.CreateItem
            // and receives lordbradford.acd.
            DSL.CreateRoom<MasterBedroom>(game)
            .AddContainedItem(DSL.CreatePropWithId(game, "MasterBedroomLargePainting", "large painting", @"A large painting that depicts a cellar or dungeon. There are torches on the walls and some people in the middle dressed in purple capes. They carry something that shines light, but what it is cannot be made out properly.", "large, painting"))
            .AddContainedItem(DSL.CreatePropWithId(game, "MasterBedroomSmallPainting", "small painting", "A small painting that depicts this very mansion on a summer day. Large green lizard like birds are circling all around the house, one sits on the roof of the tower.", "small, painting"))
            .AddContainedItem(CommonItemsDSL.CreateBed(game, "MasterBedroomBed", "bed", "A wide bed covered with a purple blanket.", "wide, bed"))
            .AddContainedItem(DSL.CreatePropWithId(game, "MasterBedroomBedBlanket", "purple blanket", @"A purple blanket. Looking closely you see some sort of ancient celtic runes weaved into it with a black thread.", "purple, blanket").WithFlags(ItemFlags.Movable))
            .AddActor(DSL.CreateItem<LordBradford>(game).WithDialog(LoadActorDialogFromEmbeddedResource("lordbradford.acd")));

            // Both bedroom doors are created without a location.
            DSL.CreateItem<MasterBedroomDoor>(game);
            DSL.CreateItem<OtherDoorInMasterBedroom>(game);


            // The dressing room is kept in a local; its closet is a closed box holding the
            // CoatOfLordBradford.
            DressingRoom dressingRoom = DSL.CreateRoom<DressingRoom>(game);
            dressingRoom.
                AddContainedItem(DSL.CreatePropWithId(game, "DressingRoomTable", "dressing table", "A dressing table with some drawers and a large mirror.", "dressing, table"));
            dressingRoom.AddContainedItem(DSL.CreatePropWithId(game, "DressingRoomMirror", "dressing mirror", "A large mirror that can be used whoeever is using the dressing table.", "dressing, mirror"));
            dressingRoom.AddContainedItem(DSL.CreateContainerWithId(game, "DressingRoomCloset", "closet", "An antique closet made out of maplewood.", "maple maplewood ornate antique,closet")
                .ActAsBox()
                .IsClosed()
                .AddContainedItem(DSL.CreateItem<CoatOfLordBradford>(game))
            );

            // The west corridor gets no contents here.
            DSL.CreateRoom<WestCorridor>(game);

            // The bedside drawer is chained after the bedside table's closing parenthesis, so it
            // sits in the room beside the table rather than inside it as in the maid's room, and
            // it holds the DirtySilverMedal. The bronze blanket is an under-hider flagged
            // TakeableInDark.
            DSL.CreateRoom<WestBedroom>(game)
            .AddContainedItem(DSL.CreatePropWithId(game, "WestBedroomLargePainting", "large painting", @"A large painting that depicts a forest. It is daytime and rays of sunlight trickle down from above. There are no animals or humans in the painting, which feels rather calming.", "large, painting"))
            .AddContainedItem(DSL.CreatePropWithId(game, "WestBedroomSmallPainting", "small painting", "A small painting that depicts a sunset by the sea.", "small, painting"))
            .AddContainedItem(CommonItemsDSL.CreateBed(game, "WestBedroomBed", "bed", "A wide bed covered with a bronze blanket.", "wide, bed"))
            .AddContainedItem(DSL.CreateContainerWithId(game, "WestBedroomBedBlanket", "bronze blanket", "A bronze blanket. Looking closely you see some sort of ancient greek pattern embedded into the blanket.", "bronze, blanket").ActAsUnderHider().WithFlags(ItemFlags.TakeableInDark))
            .AddContainedItem(DSL.CreateContainerWithId(game, "WestBedroomCupboard", "large closet", "A large wooden closet, probably serves to store the clothes or other personal things of whoever lived in this room.", "large, cupboard closet")
                       .ActAsBox()
                       .IsClosed()
                       .IsLockable()
                       .IsLocked()
                    )
            .AddContainedItem(DSL.CreateContainerWithId(game, "WestBedroomBedsideTable", "bedside table", "A little bedside table. There is a single drawer in it.", "little bedside, table")
                    .ActAsSurface()
                    )
            .AddContainedItem(DSL.CreateContainerWithId(game, "WestBedroomBedsideTableDrawer", "bedside table drawer", "A simple wooden drawer.", "drawer")
                       .ActAsBox()
                       .IsClosed()
                       .AddContainedItem(DSL.CreateItem<DirtySilverMedal>(game))
               );

            // SilverMedal is created unplaced, right after the room whose drawer holds the
            // DirtySilverMedal.
            DSL.CreateItem<SilverMedal>(game);

            // This tap is a plain decoration from CreateItemWithId, not a WaterTap as in the
            // kitchen and the ground-floor toilet. The ToothBrush is on the sink, and the
            // Hairdryer lies in the room.
            DSL.CreateRoom<BathAndToiletSecondFloor>(game).
                AddContainedItem(DSL.CreateContainerWithId(game, "SecondFloorSink", "sink", "A white sink with a tap.", "white,sink")
                .ActAsSurface()
                .AddContainedItem(DSL.CreateItem<ToothBrush>(game))
                .AddContainedItem(DSL.CreateItemWithId(game, "SecondFloorToiletTap", "tap", "An ordinary water tap", "hot cold,tap watertap").AsDecoration())
                )
                .AddContainedItem(DSL.CreateItem<Hairdryer>(game))
                .AddContainedItem(DSL.CreateSimpleItem(game, "bath tub", "A very spacious bath tub.", "very spacious bath, tub").AsDecoration().WithFlags(ItemFlags.NotMovable))
                .AddContainedItem(DSL.CreateItemWithId(game, "SecondFloorToilet", "toilet", "A white porcelain toilet.", "white porcelain, toilet").AsDecoration())
                .AddContainedItem(DSL.CreateItemWithId(game, "SecondFloorToiletSeat", "toilet seat", "Marble textured toilet seat. Really neat.", "marble textured toilet, seat toilet").AsDecoration());

            // The bed from CreateBed is also made a surface. The TowerKey lies on the bedside
            // table, and the TerraceKey is in the drawer, which again sits in the room beside the
            // table. SecretPassageInButlersRoomProp is added last.
            DSL.CreateRoom<ButlersRoom>(game)
            .AddContainedItem(CommonItemsDSL.CreateBed(game, "ButlersRoomBed", "bed", "A narrow bed covered with a gray blanket.", "narrow, bed").ActAsSurface())
            .AddContainedItem(DSL.CreateContainerWithId(game, "ButlersRoomBedBlanket", "gray blanket", "A gray blanket, looks rather dirty with big stains all over it.", "gray, blanket").ActAsUnderHider().WithFlags(ItemFlags.TakeableInDark))
            .AddContainedItem(DSL.CreateContainerWithId(game, "ButlersRoomCupboard", "large cupboard", "A large wooden cupboard, probably serves to store the clothes or other personal things of the butler.", "large, cupboard")
                       .ActAsBox()
                       .IsClosed()
                       .IsLockable()
                       .IsLocked()
                    )
            .AddContainedItem(DSL.CreateContainerWithId(game, "ButlersRoomBedsideTable", "bedside table", "A little bedside table. There is a single drawer in it.", "little bedside, table")
                    .ActAsSurface()
                    .AddContainedItem(DSL.CreateItem<TowerKey>(game))
                    )
            .AddContainedItem(DSL.CreateContainerWithId(game, "ButlersRoomBedsideTableDrawer", "bedside table drawer", "A simple wooden drawer.", "drawer")
                       .ActAsBox()
                       .IsClosed()
                       .AddContainedItem(DSL.CreateItem<TerraceKey>(game))
               )
            .AddContainedItem(DSL.CreateItem<SecretPassageInButlersRoomProp>(game));

            // The SecretPassage room and the ButlersRoomDoor are created with no links shown here.
            DSL.CreateRoom<SecretPassage>(game);
            DSL.CreateItem<ButlersRoomDoor>(game);

            // The three instruments are marked AsUseless. The ten sconce positions are added in
            // order: holders one to three, EmptyHole in fourth place, then holders five to ten,
            // matching the Sconces text about a hole instead of the fourth. SecretPassageProp is
            // added last.
            DSL.CreateRoom<MusicRoom>(game)
                .AddContainedItem(DSL.CreatePropWithId(game, "Piano", "piano", "A grand concert piano. You can just wonder how they got it upstairs, the stairs don't seem wide enough to allow such an instrument to be carried. It looks rather old, but also in a very good condition.", "piano").AsUseless())
                .AddContainedItem(DSL.CreatePropWithId(game, "Guitar", "guitar", "An acoustic guitar.", "guitar").AsUseless())
                .AddContainedItem(DSL.CreatePropWithId(game, "Drums", "drums", "A pair of tribal drums, probably from Africa.", "drum drums").AsUseless())
                .AddContainedItem(DSL.CreatePropWithId(game, "Sconces", "candle sconces", "There are ten candle sconces on the wall. Or at least there used to be ten, because instead of the fourth one, there is just a hole.", "candle, sconces"))
                .AddContainedItem(DSL.CreateItem<FirstCandleHolder>(game))
                .AddContainedItem(DSL.CreateItem<SecondCandleHolder>(game))
                .AddContainedItem(DSL.CreateItem<ThirdCandleHolder>(game))
                .AddContainedItem(DSL.CreateItem<EmptyHole>(game))
                .AddContainedItem(DSL.CreateItem<FifthCandleHolder>(game))
                .AddContainedItem(DSL.CreateItem<SixthCandleHolder>(game))
                .AddContainedItem(DSL.CreateItem<SeventhCandleHolder>(game))
                .AddContainedItem(DSL.CreateItem<EighthCandleHolder>(game))
                .AddContainedItem(DSL.CreateItem<NinthCandleHolder>(game))
                .AddContainedItem(DSL.CreateItem<TenthCandleHolder>(game))
                .AddContainedItem(DSL.CreateItem<SecretPassageProp>(game));

            // FourthCandleHolder is created unplaced; the BrokenCandleHolder is made on the east
            // bedroom's bedside table.
            DSL.CreateItem<FourthCandleHolder>(game);

            // Nine painting props, a large, medium and small one for each of the western, eastern
            // and southern walls. Their word strings share "painting paintings" and add size and
            // direction words, so each can be named by size and wall. Each verbatim text names
            // sconce positions out of the ten in the music room.
            DSL.CreateRoom<Gallery>(game)
                .AddContainedItem(DSL.CreateProp(game, "large western painting", @"A large painting that depicts a room with musical instruments laying on the floor. The
						wall has 10 candle sconces, and an octopus is hanging from them, it's four upper
						legs are pulling on the second, fourth, eighth and ninth candle sconces. The
						octopus is also on fire, and is holding a whiskey bottle in its fifth leg.", "large western west, painting paintings"))
                .AddContainedItem(DSL.CreateProp(game, "medium western painting", @"A medium painting that depicts a room with musical instruments laying on the floor. The
						wall has 10 candle sconces, and an octopus is hanging from them, it's four upper
						legs are pulling on the first, fourth, seventh and tenth candle sconces. The
						octopus' other legs have huge ice blocks around them, and there is a broken whiskey
						bottle on the floor.", "medium western west, painting paintings"))
                .AddContainedItem(DSL.CreateProp(game, "small western painting", @"A small painting that depicts a room with musical instruments laying on the floor. The
						wall has 10 candle sconces, and an octopus is hanging from them, it's four upper
						legs are pulling on the third, fourth, fifth and tenth candle sconces. The
						octopus' other legs are holding keys and there are two whiskey bottles on the floor, one empty
						the other half full.", "small western west, painting paintings"))
                .AddContainedItem(DSL.CreateProp(game, "large eastern painting", @"A large painting that depicts a room with musical instruments laying on the floor. The
						wall has 10 candle sconces, and there is a spider working on its web. It has already
						put its web around the first, fourth, sixth, ninth and tenth sconces. The spider is
						purple and there is also a golden ribbon around the second sconce.", "large eastern east, painting paintings"))
                .AddContainedItem(DSL.CreateProp(game, "medium eastern painting", @"A medium painting that depicts a room with musical instruments laying on the floor. The
						wall has 10 candle sconces, and there is a spider working on its web. It has already
						put its web around the second, fourth, sixth, seventh and tenth sconces. The spider is
						covered in a golden cover and there is also a silver ribbon around the second sconce.", "medium eastern east, painting paintings"))
                .AddContainedItem(DSL.CreateProp(game, "small eastern painting", @"A small painting that depicts a room with musical instruments laying on the floor. The
						wall has 10 candle sconces, and there is a spider working on its web. It has already
						put its web around the second, fourth, fifth, eighth and ninth sconces. The spider is
						bronze colored and there is also a purple ribbon around the second sconce.", "small eastern east, painting paintings"))
                .AddContainedItem(DSL.CreateProp(game, "large southern painting", @"A large painting that depicts a room with musical instruments laying on the floor. The
						wall has 10 candle sconces. The room is in twilight and fireflies are flying around the
						room, with already 4 of them resting on the sconces. There is a lit firefly on the
						fourth, fifth, seventh and tenth sconce. There is also a large black frog that seems to
						be eating the fireflies.", "large southern south, painting paintings"))
                .AddContainedItem(DSL.CreateProp(game, "medium southern painting", @"A medium painting that depicts a room with musical instruments laying on the floor. The
						wall has 10 candle sconces. The room is in twilight and fireflies are flying around the
						room, with already 4 of them resting on the sconces. There is a lit firefly on the
						fourth, seventh, eighth and tenth sconce. There is also a large brown frog that seems to
						be eating the fireflies.", "medium southern south, painting paintings"))
                .AddContainedItem(DSL.CreateProp(game, "small southern painting", @"A small painting that depicts a room with musical instruments laying on the floor. The
						wall has 10 candle sconces. The room is in twilight and fireflies are flying around the
						room, with already 4 of them resting on the sconces. There is a lit firefly on the
						second, fourth, sixth and tenth sconce. There is also a large red frog that seems to
						be eating the fireflies.", "small southern south, painting paintings"));

            // The east corridor gets no contents here.
            DSL.CreateRoom<EastCorridor>(game);

            // The drawer is again attached to the room, not the table, and is empty; the bedside
            // table surface holds the BrokenCandleHolder. The cupboard is locked and empty, like
            // the ones in the maid's, west and butler's rooms.
            DSL.CreateRoom<EastBedroom>(game)
                .AddContainedItem(DSL.CreatePropWithId(game, "EastBedroomLargePainting", "large painting", @"A large painting that depicts the desert, with a purple pyramid in the middle. It is a clear day, although there seems to be two suns in the picture. Some rather greenish camel like animals are walking in the foreground.", "large, painting"))
                .AddContainedItem(DSL.CreatePropWithId(game, "EastBedroomSmallPainting", "small painting", @"A small painting that depicts a lonely owl in the night forest.", "small, painting"))
                .AddContainedItem(CommonItemsDSL.CreateBed(game, "EastBedroomBed", "bed", "A wide bed covered with a golden blanket.", "wide, bed"))
                .AddContainedItem(DSL.CreateContainerWithId(game, "EastBedroomBedBlanket", "golden blanket", "A golden blanket. Looking closely you see some sort of triangular pattern embedded into the blanket.", "golden, blanket").ActAsUnderHider().WithFlags(ItemFlags.TakeableInDark))
                .AddContainedItem(DSL.CreateContainerWithId(game, "EastBedroomCupboard", "large cupboard", "A large wooden cupboard, probably serves to store the clothes or other personal things of the person who lived in this room.", "large, cupboard")
                       .ActAsBox()
                       .IsClosed()
                       .IsLockable()
                       .IsLocked()
                    )
                .AddContainedItem(DSL.CreateContainerWithId(game, "EastBedroomBedsideTable", "bedside table", "A little bedside table. There is a single drawer in it.", "little bedside, table")
                    .ActAsSurface()
                    .AddContainedItem(DSL.CreateItem<BrokenCandleHolder>(game))
                    )
                .AddContainedItem(DSL.CreateContainerWithId(game, "EastBedroomBedsideTableDrawer", "bedside table drawer", "A simple wooden drawer.", "drawer")
                       .ActAsBox()
                       .IsClosed()
               );

            // The BradfordWill sits inside the Safe, while the SafeDial is a separate item in the
            // room. The shelf is a Fixed, Scenery surface holding a book container flagged Fixed |
            // Movable. The desk is a surface holding a drawer that is made closable, closed,
            // lockable and locked, with nothing inside.
            DSL.CreateRoom<Tower>(game)
                .AddContainedItem(DSL.CreateItem<Journal>(game))
                .AddContainedItem(DSL.CreateItem<Safe>(game)
                    .AddContainedItem(DSL.CreateItem<BradfordWill>(game))
                )
                .AddContainedItem(DSL.CreateItem<SafeDial>(game))
                .AddContainedItem(DSL.CreateContainer(game, "wooden shelf", "Wooden shelves line the walls of the tower room, filled with books.", "wood wooden, shelf shelves")
                    .WithFlags(ItemFlags.Fixed | ItemFlags.Scenery)
                    .ActAsSurface()
                    .AddContainedItem(DSL.CreateContainer(game, "book", "Random books of fiction, nothing interesting.", "book books")
                        .WithFlags(ItemFlags.Fixed | ItemFlags.Movable))
                )
                .AddContainedItem(DSL.CreateContainer(game, "desk", "An old wooden desk stands in the middle of the room. Judging from the ornate style, this is probably an antique desk. There are some drawers on it as well, otherwise the surface is clean and empty.", "wood antique, desk").WithFlags(ItemFlags.Fixed | ItemFlags.NotMovable).ActAsSurface()
                .AddContainedItem(DSL.CreateContainer(game, "desk drawer", "The wooden desk has about 8 drawers.", "desk, drawer drawers")
                    .WithFlags(ItemFlags.Fixed)
                    .IsClosable().IsClosed().IsLockable().IsLocked()
                    )
                );

            // TowerDoor is created unplaced; the TowerKey lies on the butler's bedside table.
            DSL.CreateItem<TowerDoor>(game);
        }
    }
}

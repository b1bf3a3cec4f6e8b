/*
 * Makes an id unique by appending 2, 3 and so on: if "lamp" and "lamp2" already exist, "lamp"
 * becomes "lamp3".
 */
namespace StorytellerEngine.GameLibrary.DSL;

public static class DSLUtils
{
    public static string CreateUniqueInternalId(this GameState state, string internalIdCandidate)
    {
        string retVal = internalIdCandidate;
        int version = 2;

        while (state.AllGameObjects.ContainsKey(retVal))
        {
            retVal = $"{internalIdCandidate}{version++}";
        }

        return retVal;
    }
}

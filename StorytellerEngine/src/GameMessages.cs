/*
 * Shared fixed player-facing messages, such as blocked movement.
 */
namespace StorytellerEngine;
public static class GameMessages
{
    public static readonly string YouCannotGoThatWay = "You cannot go that way!";
}

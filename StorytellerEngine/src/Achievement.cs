/*
 * Holds one achievement's definition and progress and renders it as a line wrapped in brace markup
 * tags. An unachieved entry shows its title only when ShowWhenUnachieved allows it, and a
 * placeholder otherwise. A repeatable entry reports how many of its possible ways were found.
 */
using System.Collections.Generic;
using StorytellerEngine.Utils;

// ReSharper disable once CheckNamespace
namespace StorytellerEngine;

public class Achievement
{
    public          string    InternalId { get; set; }
    public          string    Title { get; set; }
    public          string    Description { get; set; }
    public          bool      IsAchieved { get; set; }
    public          bool      ShowWhenUnachieved { get; set; }
    public          bool      CanBeAchievedMultipleTimes { get; set; }
    public          int       AchievedCounter { get; set; }
    public          int       MaxAchievedCount { get; set; } = 1;
    public          List<string> AchievedParts { get; set; } = new();

    /// <summary>
    /// IsAchieved is checked first, so an unachieved repeatable entry never shows its counter.
    /// MaxAchievedCount defaults to 1 and is printed as stored.
    /// </summary>
    public override string ToString()
    {
        if (!IsAchieved)
        {
            return ShowWhenUnachieved ? "{white}"+Title.Capitalize()+"{}" : "Unknown achievement";
        }

        if (CanBeAchievedMultipleTimes)
        {
            return $"Found {{yellow}}{AchievedCounter}{{}} out of {{yellow}}{MaxAchievedCount}{{}} ways to {{white}}{Title.Capitalize()}{{}}";
        }

        return "{white}"+Title.Capitalize()+"{}";
    }
}

using System;
using System.Linq;

namespace StorytellerEngine.GameLibrary.DSL
{
    /// <summary>
    /// Provide the list of word definitions to an item.
    /// Applied to a class, can be defined multiple times.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class WordsAttribute : Attribute
    {
        public WordsAttribute(string words)
        {
            Words = words;
        }

        /// <summary>
        /// The word definition.
        /// </summary>
        /// <remarks>
        /// See <see cref="GameState.AddWords"/> to learn more about word definition.
        /// </remarks>
        public string Words { get; }

        /// <summary>
        /// Set to true to decorate an item that needs no special words defined.
        /// Handy when using the CreateItem without supplying  words. (See DSL.CreateItem). 
        /// </summary>
        public bool Empty { get; set; }

        /// <summary>
        /// Returns null when the class has no Words attribute, an empty array when any attribute
        /// sets Empty, and otherwise one definition per attribute.
        /// </summary>
        public static string[] GetWords(object o)
        {
            // Inherited attributes are included, so a subclass also gets its base class's words.
            var attributes = o.GetType().GetCustomAttributes(typeof(WordsAttribute), true).OfType<WordsAttribute>().ToArray();

            if (attributes == null || attributes.Length == 0)
            {
                return null;
            }

            // Empty on any single attribute overrides the Words of all the others.
            if (attributes.Any(wa => wa.Empty))
            {
                return new string[0];
            }

            return attributes.Select(wa => wa.Words).ToArray();

        }
    }
}

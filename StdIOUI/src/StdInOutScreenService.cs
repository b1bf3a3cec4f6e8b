/*
 * Console screen service that word-wraps engine text to the buffer width and pauses with
 * "--more--" after each screenful. WriteLine reads a small markup: blank lines start paragraphs, a
 * lone "$" ends a row, lines starting with '#' become white headings, and words may carry {color}
 * tags. ShowDialogOptions prints numbered options and sets SingleDigitInput until
 * HideDialogOptions clears it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using StorytellerEngine.Services;

namespace StorytellerEngine.Runtimes.Console;

public class StdInOutScreenService : IScreenService
{
    /// <summary>
    /// Set by ShowDialogOptions and cleared by HideDialogOptions.
    /// </summary>
    public bool SingleDigitInput { get; set; }

    public bool SupportPaging => true;

    public bool SupportPausing => true;

    public void Clear() => System.Console.Clear();

    private void SetTitle(string str) => System.Console.Title = str;

    /// <summary>
    /// Only the room name and score reach the title, e.g. "Hall - Score: 5 out of 50";
    /// numberOfAchievements is ignored.
    /// </summary>
    public void SetTitle(string title, string roomname, int currentScore, int maxScore, int numberOfAchievements)
        => SetTitle(roomname + " - Score: " + currentScore + " out of " + maxScore);

    public void ShowDialogOptions(ICollection<DialogOption> options)
    {
        foreach (var option in options)
        {
            WriteLine($"{option.Number}. {option.Text}");
        }

        WriteLine("");
        SingleDigitInput = true;
    }

    public void HideDialogOptions() => SingleDigitInput = false;

    public void ShowPrompt()
    {
        System.Console.WriteLine();
        System.Console.Write(">");
    }

    public void ShowQuestionPrompt()
    {
        System.Console.WriteLine();
        System.Console.Write("[yes/no]? ");
    }

    /// <summary>
    /// Matches one space-free word with an optional {color} before it and an optional {color} plus
    /// one punctuation mark after it; an empty tag "{}" is allowed. Example: "{red}dragon{}." gives
    /// colorBefore "red", word "dragon", colorAfter "" and suffix ".".
    /// </summary>
    private static readonly Regex colorRegex = new Regex(
        @"^(?:{(?<colorBefore>red|yellow|cyan|blue|green|white|)})?(?<word>[^\s{}]+)(?:{(?<colorAfter>red|yellow|cyan|blue|green|white|)}(?<suffix>[,.!\[\]])?)?$");

    /// <summary>
    /// Unknown names and the empty tag fall back to Gray, the default text color, so "{}" resets
    /// the color.
    /// </summary>
    private ConsoleColor ParseColorCode(string s) => s switch
    {
        "red" => ConsoleColor.Red,
        "cyan" => ConsoleColor.Cyan,
        "yellow" => ConsoleColor.Yellow,
        "green" => ConsoleColor.Green,
        "blue" => ConsoleColor.Blue,
        "white" => ConsoleColor.White,
        _ => ConsoleColor.Gray,
    };

    public void WriteLine(string str)
    {
        // Width drives wrapping; window height drives paging.
        var lineWidth = System.Console.BufferWidth;
        var consoleHeight = System.Console.WindowHeight;
        StringBuilder currentLine = new StringBuilder(lineWidth + 2);
        // Starts each call in gray so a color left from an earlier call does not carry over.
        System.Console.ForegroundColor = ConsoleColor.Gray;

        // linesWritten counts rows for paging, charsInLine counts characters already flushed to
        // the current row by color changes, and lastPause is the row count at the last pause.
        int linesWritten = 0;
        int charsInLine = 0;
        int lastPause = 0;

        // Passing false flushes a partial row so that a following color change affects only later
        // text.
        void WriteCurrentLine(bool newLine)
        {
            if (newLine)
            {
                System.Console.WriteLine(currentLine.ToString());
                linesWritten++;
                PauseAfterScreenful();
                charsInLine = 0;
            }
            else
            {
                System.Console.Write(currentLine.ToString());
                charsInLine += currentLine.Length;
            }

            currentLine.Clear();
        }

        void PauseAfterScreenful()
        {
            // With a height of 25, this pauses once 24 rows have passed since the last pause.
            if (linesWritten - lastPause + 2 > consoleHeight)
            {
                lastPause = linesWritten;
                System.Console.Write("--more--");
                System.Console.ReadKey();
                // Blanks out the "--more--" marker and returns to column 0.
                System.Console.Write("\r            \r");
            }
        }

        using StringReader reader = new StringReader(str);
        while (true)
        {
            string sentence = reader.ReadLine();
            if (sentence == null)
            {
                break;
            }

            sentence = sentence.Trim();

            if (sentence.Length == 0)
            {
                // Nothing is pending, so leading or repeated blank lines add no empty rows.
                if (currentLine.Length <= 0 && charsInLine <= 0)
                {
                    continue;
                }

                // Ends the current row and adds a blank row as a paragraph break.
                System.Console.WriteLine(currentLine.ToString());
                linesWritten++;
                PauseAfterScreenful();
                System.Console.WriteLine();
                linesWritten++;
                PauseAfterScreenful();
                currentLine.Clear();
                charsInLine = 0;
            }
            else if (sentence.Length == 1 && sentence[0] == '$')
            {
                if (currentLine.Length <= 0 && charsInLine <= 0)
                {
                    continue;
                }

                System.Console.WriteLine(currentLine.ToString());
                currentLine.Clear();
                linesWritten += 2;
                charsInLine = 0;
                PauseAfterScreenful();
            }
            else if (sentence[0] == '#')
            {
                // Flushes pending words so the heading starts on its own row.
                if (currentLine.Length > 0 || charsInLine > 0)
                {
                    WriteCurrentLine(true);
                }

                System.Console.ForegroundColor = ConsoleColor.White;
                System.Console.WriteLine(sentence.Substring(1).Trim());
                System.Console.ForegroundColor = ConsoleColor.Gray;
                linesWritten++;
                PauseAfterScreenful();
            }
            else
            {
                // Repeated spaces yield no empty words.
                foreach (var rawToken in sentence.Split(
                    new char[] { ' ' },
                    StringSplitOptions.RemoveEmptyEntries))
                {
                    string colorBefore = null;
                    string colorAfter = null;
                    string suffix = null;
                    string token = rawToken;
                    // Words that don't fit the tag pattern are printed as they stand, braces
                    // included.
                    if (colorRegex.IsMatch(token))
                    {
                        Match match = colorRegex.Match(token);
                        if (match.Groups["colorBefore"].Success)
                        {
                            colorBefore = match.Groups["colorBefore"].ToString();
                        }

                        if (match.Groups["colorAfter"].Success)
                        {
                            colorAfter = match.Groups["colorAfter"].ToString();
                        }

                        if (match.Groups["suffix"].Success)
                        {
                            suffix = match.Groups["suffix"].ToString();
                        }

                        token = match.Groups["word"].ToString();
                    }

                    if (colorBefore != null)
                    {
                        WriteCurrentLine(false);
                        System.Console.ForegroundColor = ParseColorCode(colorBefore);
                    }

                    // The +1 covers the trailing space. Example: width 80, 70 characters on the
                    // row and a 9-letter word gives 80 >= 80, so the word wraps.
                    if (token.Length + currentLine.Length + charsInLine + 1 >= lineWidth)
                    {
                        WriteCurrentLine(true);
                    }

                    // With a suffix, the space is left off here and written after the punctuation,
                    // which follows the closing color switch, so in "{red}dragon{}." only "dragon"
                    // is red.
                    currentLine.Append(token + (suffix == null ? " " : ""));

                    if (colorAfter != null)
                    {
                        WriteCurrentLine(false);
                        System.Console.ForegroundColor = ParseColorCode(colorAfter);
                        if (suffix != null)
                        {
                            currentLine.Append(suffix + " ");
                        }
                    }
                }
            }
        }

        // Flushes the last partial row; an input that printed nothing still emits one newline.
        if (currentLine.Length > 0 || linesWritten == 0)
        {
            WriteCurrentLine(true);
        }
    }
}

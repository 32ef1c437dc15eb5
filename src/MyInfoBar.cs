/*
 * Provides string-shortening helpers and a one-line console progress display. InfoBar records the
 * cursor row when it is constructed and redraws the whole line on that row after every update. The
 * line holds two text fields and two star bars, each bar up to 20 characters wide. Every redraw is
 * also written to the log, even in silent mode.
 */
using System;

namespace MY
{
    public static class StringExt
    {
        /// <summary>
        /// Keeps the last maxLength characters and prefixes three dots, so the result can be up to
        /// maxLength + 3 long. For example, Tail("abcdef", 3) gives "...def".
        /// </summary>
        public static string Tail(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }


            if (value.Length > maxLength)
            {
                return "..." + value.Substring(value.Length - maxLength);
            }

            return value;
        }

        public static string HeadAndTail(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Odd lengths round down: maxLength 7 keeps 3 + 3 characters, giving 9 characters
            // including the dots.
            int halfMaxLength = maxLength / 2;
            if (value.Length > maxLength)
            {
                return value.Substring(0, halfMaxLength) + "..." + value.Substring(value.Length - halfMaxLength);
            }

            return value;
        }
    }
    public class InfoBar
    {
        public InfoBar()
        {

            // Every later DrawBar returns to this row, so anything printed on that row between
            // updates is overwritten by the bar.
            // Silent runs draw nothing, and may have no console to read the row from.
            if (!MyOptions.bSilent) _currentRow = Console.CursorTop;
            _totalProgress = 0;
            _singleProgress = 0;
            DrawBar();
        }

        public String _firstField { get; set; } = "...";
        public String _secondField { get; set; } = "0";

        private int _currentRow;
        private int _totalProgress;
        private int _singleProgress;


        public void UpdateTotalProgress(int newProgress)
        {
            // Progress uses a 0–20 scale where each unit is one star. Values above 20 are capped
            // at 20.
            _totalProgress = Math.Min(newProgress, 20);
            DrawBar();
        }
        public void UpdateSingleProgress(int newProgress)
        {
            _singleProgress = Math.Min(newProgress, 20);
            DrawBar();
        }
        public void UpdateFirstField(String newText)
        {
            // Text is cut to its last 20 characters, or 23 with the dots.
            _firstField = newText.Tail(20);
            DrawBar();
        }
        public void UpdateSecondField(String newText)
        {
            _secondField = newText.Tail(20);
            DrawBar();
        }


        private void DrawBar()
        {
            // The second field is padded to 10 characters but can hold up to 23, so longer text
            // pushes the right-hand bar further along the line.
            var bar = $"       |{_firstField.PadRight(20)} |" +
                      $"{new string('*', _totalProgress).PadRight(20)}| " +
                      $"{_secondField.PadRight(10)} |{new string('*', _singleProgress).PadRight(20)}|";

            if (!MyOptions.bSilent)
            {
                Console.SetCursorPosition(0, _currentRow);
                Console.Write(bar);
            }
            MyLog.Logger.Info(bar);
        }
    }
}

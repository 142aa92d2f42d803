using System;
using System.Collections.Generic;

namespace RALVIDOR.Match.Module.Data
{
    /// <summary>
    /// Represents the LCD object a field control can have.  The display can have multiple lines of text and a set
    /// maximum amount of characters
    /// </summary>
    [Serializable]
    public class LCDDisplay
    {
        /// <summary>
        /// Lines are numbered from 1 to LineCount and are built by InitializeLines.
        /// </summary>
        private int _lcdNumber = 0;
        private int _maxCharaterCount = 0;
        private int _lineCount = 1;
        private List<LCDLine> _lines = new List<LCDLine>();


        public LCDDisplay(int lcdNumber, int characterCount, int lineCount)
        {
            // Only zero is rejected. A negative count builds no lines at all.
            if (lineCount == 0)
            {
                throw new Exception("Invalid Line Count");
            }
            _lcdNumber = lcdNumber;
            _lineCount = lineCount;
            _maxCharaterCount = characterCount;
            InitializeLines();
        }

        /// <summary>
        /// Defaults to display 1 with one 16-character line.
        /// </summary>
        public LCDDisplay()
        {
            _lcdNumber = 1;
            _lineCount = 1;
            _maxCharaterCount = 16;
            InitializeLines();
        }

        private void InitializeLines()
        {
            // Each line copies the current MaxCharacterCount. A later change to MaxCharacterCount
            // does not reach lines already built.
            for (int index = 1; index <= _lineCount; index++)
            {
                LCDLine line = new LCDLine();
                line.LineNumber = index;
                line.MaxCharacterCount = _maxCharaterCount;
                _lines.Add(line);
            }
        }

        public int LCDNumber
        {
            get { return _lcdNumber; }
            set { _lcdNumber = value; }
        }

        public int LineCount
        {
            get
            {
                return _lineCount;
            }
            set
            {
                // Changing the count discards every line with its text and alignment. Setting the
                // same count keeps them.
                if (_lineCount != value)
                {
                    _lines.Clear();
                }
                _lineCount = value;

                if (_lines.Count == 0)
                {
                    InitializeLines();
                }
            }
        }

        public void ReplaceTokens(string[] tokens, string[] data)
        {
            foreach (LCDLine line in _lines)
            {
                line.ReplaceTokens(tokens, data);
            }
        }

        /// <summary>
        /// Only affects lines built after the change.
        /// </summary>
        public int MaxCharacterCount
        {
            get { return _maxCharaterCount; }
            set { _maxCharaterCount = value; }
        }

        public void TokenizedText(string text)
        {
            TokenizedText(1, text, HorizontalAlignment.Left);
        }

        public void TokenizedText(string text, HorizontalAlignment align)
        {
            TokenizedText(1, text, align);
        }

        public void TokenizedText(int lineNumber, string text, HorizontalAlignment align)
        {
            // Only numbers above LineCount throw. Zero or a negative number matches no line and
            // silently does nothing.
            if (lineNumber > _lineCount)
            {
                throw new Exception("Invalid line number");
            }

            foreach (LCDLine line in _lines)
            {
                if (line.LineNumber == lineNumber)
                {
                    line.TokenizedText = text;
                    line.TextAlign = align;
                    break;
                }
            }


        }

        public void Text(string text)
        {
            Text(1, text, HorizontalAlignment.Left);
        }

        public void Text(string text, HorizontalAlignment align)
        {
            Text(1, text, align);
        }

        public void Text(int lineNumber, string text)
        {
            Text(lineNumber, text, HorizontalAlignment.Left);
        }

        public void Text(int lineNumber, string text, HorizontalAlignment textAlign)
        {
            if (lineNumber > _lineCount)
            {
                throw new Exception("Invalid line number");
            }

            foreach (LCDLine line in _lines)
            {
                if (line.LineNumber == lineNumber)
                {
                    line.Text = text;
                    line.TextAlign = textAlign;
                    break;
                }
            }
        }

        /// <summary>
        /// Clears the LCD setting all lines to empty
        /// </summary>
        public void ClearLCD()
        {
            // Only Text is cleared. TokenizedText stays, so a later ReplaceTokens fills the lines
            // again.
            foreach (LCDLine line in _lines)
            {
                line.Text = "";
            }
        }

        /// <summary>
        /// Gets the LCDLine object for the first line of text
        /// </summary>
        public LCDLine GetLine()
        {
            return GetLine(1);
        }


        /// <summary>
        /// Gets the LCDLine object for the specified line
        /// </summary>
        /// <param name="lineNumber">Line number for which to get the LCDLine object for</param>
        /// <returns>the LCDLine object; throws if the line number is invalid</returns>
        public LCDLine GetLine(int lineNumber)
        {
            foreach (LCDLine line in _lines)
            {
                if (line.LineNumber == lineNumber)
                {
                    return line;
                }
            }
            throw new Exception("Invalid Line");
        }


        /// <summary>
        /// Get simple a string representation of the LCD.  Concatenates all lines together into one string
        /// </summary>
        /// <returns>a concatenated string that represents the LCD text</returns>
        public string GetText()
        {
            // Lines are joined without separators. With no lines the result is null.
            string textString = null;
            foreach (LCDLine line in _lines)
            {
                textString += line.Text;
            }
            return textString;

        }
        /// <summary>
        /// Gets the text for a particular line
        /// </summary>
        /// <param name="lineNumber">the line number to get the text for</param>
        /// <returns>the text of the line</returns>
        public string GetText(int lineNumber)
        {
            foreach (LCDLine line in _lines)
            {
                if (line.LineNumber == lineNumber)
                {
                    return line.Text;
                }
            }

            // An unknown line number gives an empty string, not an exception.
            return "";
        }

        /// <summary>
        /// Each line is padded to its full width. For example, two 20-character lines give one
        /// 40-character string.
        /// </summary>
        public string GetFormattedText()
        {
            string text = "";
            foreach (LCDLine line in _lines)
            {
                text += line.GetFormatedText();
            }
            return text;
        }

    }
}

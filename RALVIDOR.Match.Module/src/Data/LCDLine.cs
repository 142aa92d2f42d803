using System;
namespace RALVIDOR.Match.Module.Data
{
    /// <summary>
    /// One line of an LCD. It holds the raw text, a token template, an alignment and a width.
    /// </summary>
    [Serializable]
    public class LCDLine
    {
        /// <summary>
        /// Represents the actual LCD text.
        /// This is the raw text not formatted in any way.  It does not have any padding to fill
        /// alignment
        /// </summary>
        private string _lineText = "";

        /// <summary>
        /// Represents a tokenized version of the LCD text.
        /// </summary>
        private string _tokenizedText = "";

        private int _maxCharacterCount = 0;

        private int _lineNumber = 0;

        private HorizontalAlignment _textAlign;

        public int MaxCharacterCount
        {
            get { return _maxCharacterCount; }
            set { _maxCharacterCount = value; }
            
        }

        public int LineNumber
        {
            get { return _lineNumber; }
            set { _lineNumber = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; }
        }

        /// <summary>
        /// Sets the text for the LCD.
        /// Also guarantees that only the first n characters are shown for this particular line
        /// </summary>
        public string Text
        {
            get { return _lineText; }
            // The value must not be null. Longer text is cut to MaxCharacterCount, e.g. 20
            // characters on a 16-wide line keeps the first 16.
            set
            {
                _lineText = value;
                if (_lineText.Length > _maxCharacterCount)
                {
                    _lineText = _lineText.Substring(0, _maxCharacterCount);
                }

            }
        }

        /// <summary>
        /// Gets or sets the tokenized LCD text.
        /// </summary>
        public string TokenizedText
        {
            get { return _tokenizedText; }
            set { _tokenizedText = value; }
        }

        /// <summary>
        /// This function is used once all text has been set.  It will take the tokenized field text and replace
        /// the tokens in this text with the actual data.
        /// </summary>
        public void ReplaceTokens(string[] tokens, string[] data)
        {
            // Builds the result in the field, then cuts it to MaxCharacterCount through Text. Replacements
            // run in array order, and data needs at least as many entries as tokens.
            _lineText = _tokenizedText;
            for (int index = 0; index < tokens.Length; index++)
            {
                _lineText = _lineText.Replace(tokens[index], data[index]);
            }
            Text = _lineText;
        }

        public string GetFormatedText()
        {
            string formatText = _lineText;
            if (_textAlign == HorizontalAlignment.Left)
            {
                // Padding never shortens text, so text longer than the width is returned whole.
                return formatText.PadRight(_maxCharacterCount);
            }
            else
            {
                if (_textAlign == HorizontalAlignment.Right)
                {
                    return formatText.PadLeft(_maxCharacterCount);
                }
                else
                {
                    // Any alignment other than Left, Right or Center gets zero left padding and so
                    // ends up left aligned.
                    int textLength = _lineText.Length;
                    int firstPaddingLength = 0;
                    if(_textAlign == HorizontalAlignment.Center)
                    {
                        // The text's right edge sits at half the width plus half the text. Width
                        // 16 and "ABCD" give 8 + 2 = 10, so 6 spaces, the text, then 6 spaces.
                        firstPaddingLength = (_maxCharacterCount / 2) + (textLength / 2);
                    }

                    formatText = formatText.PadLeft(firstPaddingLength);
                    return formatText.PadRight(_maxCharacterCount);                  
                }
            }
        }
    }
}

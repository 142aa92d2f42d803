/*
 * Models one screen of a field control panel: six buttons in top, middle and bottom rows, each
 * with a state of Off, On or Blink, a screen id and a command string, plus five LCDs.
 * GetFCUIScreen builds a screen from one row of the UIScreen table in a UIScreenConfiguration and
 * stores each LCD's text with its tokens still in place. ReplaceTokens is called afterwards to put
 * live data into all five LCDs, whose lines then hold the text to show. Only the top LCD has two
 * lines; the other four have one.
 */
using RALVIDOR.Match.Module.Services;

namespace RALVIDOR.Match.Module.Data
{
    public class FCUIScreen
    {
        /// <summary>
        /// GetFCUIScreen leaves this at 0 when no row has the requested id.
        /// </summary>
        private int _screenNumber = 0;

        /// <summary>
        /// Screen id stored for each button, copied from the BTN_*_SCREEN_ID columns; 0 until a row
        /// is loaded.
        /// </summary>
        private int _topLeftScreenNumber = 0;
        private int _topRightScreenNumber = 0;
        private int _middleLeftScreenNumber = 0;
        private int _middleRightScreenNumber = 0;
        private int _bottomLeftScreenNumber = 0;
        private int _bottomRightScreenNumber = 0;

        /// <summary>
        /// Every button starts Off, and GetFCUIScreen keeps Off when the row holds a state code
        /// other than 1, 2 or 3.
        /// </summary>
        private ButtonState _topLeftButtonState = ButtonState.Off;
        private ButtonState _topRightButtonState = ButtonState.Off;
        private ButtonState _middleLeftButtonState = ButtonState.Off;
        private ButtonState _middleRightButtonState = ButtonState.Off;
        private ButtonState _bottomLeftButtonState = ButtonState.Off;
        private ButtonState _bottomRightButtonState = ButtonState.Off;

        /// <summary>
        /// Arguments are LCD number, characters per line and line count: the top LCD has 20
        /// characters on each of 2 lines, the others 16 characters on 1 line. These sizes set where
        /// ReplaceTokens cuts text.
        /// </summary>
        private LCDDisplay _topLCD = new LCDDisplay(1, 20, 2);

        private LCDDisplay _middleLeftLCD = new LCDDisplay(2, 16, 1);
        private LCDDisplay _middleRightLCD = new LCDDisplay(3, 16, 1);
        private LCDDisplay _bottomLeftLCD = new LCDDisplay(4, 16, 1);
        private LCDDisplay _bottomRightLCD = new LCDDisplay(5, 16, 1);

        /// <summary>
        /// Command text for each button, copied as-is from the BTN_*_COMMAND columns; empty until a
        /// row is loaded.
        /// </summary>
        private string _topLeftCommand = "";
        private string _topRightCommand = "";
        private string _middleLeftCommand = "";
        private string _middleRightCommand = "";
        private string _bottomLeftCommand = "";
        private string _bottomRightCommand = "";

        public FCUIScreen()
        {
            _screenNumber = 0;
        }

        /// <summary>
        /// Sets only the screen number; buttons and LCDs keep the same defaults as with the
        /// parameterless constructor, and nothing is read from configuration.
        /// </summary>
        public FCUIScreen(int screenNumber)
        {
            _screenNumber = screenNumber;
        }

        public int ScreenNumber
        {
            get { return _screenNumber; }
            set { _screenNumber = value; }
        }

        public ButtonState TopLeftButtonState
        {
            get { return _topLeftButtonState; }
            set { _topLeftButtonState = value; }
        }

        public int TopLeftScreenNumber
        {
            get { return _topLeftScreenNumber; }
            set { _topLeftScreenNumber = value; }
        }

        public int TopRightScreenNumber
        {
            get { return _topRightScreenNumber; }
            set { _topRightScreenNumber = value; }
        }

        public int MiddleRightScreenNumber
        {
            get { return _middleRightScreenNumber; }
            set { _middleRightScreenNumber = value; }
        }
        public int MiddleLeftScreenNumber
        {
            get { return _middleLeftScreenNumber; }
            set { _middleLeftScreenNumber = value; }
        }

        public int BottomRightScreenNumber
        {
            get { return _bottomRightScreenNumber; }
            set { _bottomRightScreenNumber = value; }
        }
        public int BottomLeftScreenNumber
        {
            get { return _bottomLeftScreenNumber; }
            set { _bottomLeftScreenNumber = value; }
        }

        public ButtonState TopRightButtonState
        {
            get { return _topRightButtonState; }
            set { _topRightButtonState = value; }
        }

        public ButtonState MiddleLeftButtonState
        {
            get { return _middleLeftButtonState; }
            set { _middleLeftButtonState = value; }
        }

        public ButtonState MiddleRightButtonState
        {
            get { return _middleRightButtonState; }
            set { _middleRightButtonState = value; }
        }

        public ButtonState BottomLeftButtonState
        {
            get { return _bottomLeftButtonState; }
            set { _bottomLeftButtonState = value; }
        }

        public ButtonState BottomRightButtonState
        {
            get { return _bottomRightButtonState; }
            set { _bottomRightButtonState = value; }
        }

        /// <summary>
        /// The setter can swap in an LCD of another size; ReplaceTokens then acts on the new
        /// object.
        /// </summary>
        public LCDDisplay TopLCD
        {
            get { return _topLCD; }
            set { _topLCD = value; }
        }

        public LCDDisplay MiddleLeftLCD
        {
            get { return _middleLeftLCD; }
            set { _middleLeftLCD = value; }
        }

        public LCDDisplay MiddleRightLCD
        {
            get { return _middleRightLCD; }
            set { _middleRightLCD = value; }
        }

        public LCDDisplay BottomLeftLCD
        {
            get { return _bottomLeftLCD; }
            set { _bottomLeftLCD = value; }
        }

        public LCDDisplay BottomRightLCD
        {
            get { return _bottomRightLCD; }
            set { _bottomRightLCD = value; }
        }

        public string TopLeftCommand
        {
            get { return _topLeftCommand; }
            set { _topLeftCommand = value; }
        }
        public string TopRightCommand
        {
            get { return _topRightCommand; }
            set { _topRightCommand = value; }
        }
        public string MiddleLeftCommand
        {
            get { return _middleLeftCommand; }
            set { _middleLeftCommand = value; }
        }
        public string MiddleRightCommand
        {
            get { return _middleRightCommand; }
            set { _middleRightCommand = value; }
        }
        public string BottomLeftCommand
        {
            get { return _bottomLeftCommand; }
            set { _bottomLeftCommand = value; }
        }
        public string BottomRightCommand
        {
            get { return _bottomRightCommand; }
            set { _bottomRightCommand = value; }
        }

        /// <summary>
        /// Passes the same token and data arrays to all five LCDs. Each line starts again from its
        /// stored tokenized text, replaces each token with the data entry at the same index in
        /// array order, and cuts the result to its character limit. Example: a 16-character line
        /// with tokenized text "Team #1 ready", tokens {"#1"} and data {"1234"} becomes "Team 1234
        /// ready", 15 characters and kept whole. Because each call starts from the tokenized text,
        /// it can be repeated with fresh data.
        /// </summary>
        public void ReplaceTokens(string[] tokens, string[] data)
        {
            _bottomLeftLCD.ReplaceTokens(tokens, data);
            _bottomRightLCD.ReplaceTokens(tokens, data);
            _middleLeftLCD.ReplaceTokens(tokens, data);
            _middleRightLCD.ReplaceTokens(tokens, data);
            _topLCD.ReplaceTokens(tokens, data);
        }

        /// <summary>
        /// This function assumes that the file has already been loaded
        /// </summary>
        public static FCUIScreen GetFCUIScreen(UIScreenConfiguration ds, int screenId)
        {
            // Returns a new screen even when no row matches: ScreenNumber stays 0 and every button
            // and LCD keeps its default, so an unknown id raises no error.
            FCUIScreen screen = new FCUIScreen();
            // Builds a DataTable.Select filter on the id column; since the id is an int, the
            // expression is a plain number such as id=7. If several rows share the id, only the
            // first one is read.
            System.Data.DataRow[] rows = ds.UIScreen.Select("id=" + screenId.ToString());

            if (rows.Length > 0)
            {
                // ScreenNumber is set only once a row is found, which is what leaves it at 0 for
                // an unknown id.
                screen._screenNumber = screenId;
                // Casts the untyped DataRow to the typed row so its columns can be read as typed
                // properties.
                UIScreenConfiguration.UIScreenRow row = (UIScreenConfiguration.UIScreenRow)rows[0];


                // State codes map 1 to Off, 2 to On and 3 to Blink; any other code matches no case
                // and leaves the button at its initial Off. The same mapping repeats for all six
                // buttons.
                switch (row.BTN_BOTTOM_LEFT_STATE)
                {
                    case 1:
                        {
                            screen._bottomLeftButtonState = ButtonState.Off;
                        }
                        break;
                    case 2:
                        {
                            screen._bottomLeftButtonState = ButtonState.On;
                        }
                        break;
                    case 3:
                        {
                            screen._bottomLeftButtonState = ButtonState.Blink;
                        }
                        break;
                }

                switch (row.BTN_BOTTOM_RIGHT_STATE)
                {
                    case 1:
                        {
                            screen._bottomRightButtonState = ButtonState.Off;
                        }
                        break;
                    case 2:
                        {
                            screen._bottomRightButtonState = ButtonState.On;
                        }
                        break;
                    case 3:
                        {
                            screen._bottomRightButtonState = ButtonState.Blink;
                        }
                        break;
                }

                switch (row.BTN_MIDDLE_LEFT_STATE)
                {
                    case 1:
                        {
                            screen._middleLeftButtonState = ButtonState.Off;
                        }
                        break;
                    case 2:
                        {
                            screen._middleLeftButtonState = ButtonState.On;
                        }
                        break;
                    case 3:
                        {
                            screen._middleLeftButtonState = ButtonState.Blink;
                        }
                        break;
                }

                switch (row.BTN_MIDDLE_RIGHT_STATE)
                {
                    case 1:
                        {
                            screen._middleRightButtonState = ButtonState.Off;
                        }
                        break;
                    case 2:
                        {
                            screen._middleRightButtonState = ButtonState.On;
                        }
                        break;
                    case 3:
                        {
                            screen._middleRightButtonState = ButtonState.Blink;
                        }
                        break;
                }

                // The buttons are read in a different order from their declarations, but each goes
                // to its own field, so the order does not change the result.
                switch (row.BTN_TOP_LEFT_STATE)
                {
                    case 1:
                        {
                            screen._topLeftButtonState = ButtonState.Off;
                        }
                        break;
                    case 2:
                        {
                            screen._topLeftButtonState = ButtonState.On;
                        }
                        break;
                    case 3:
                        {
                            screen._topLeftButtonState = ButtonState.Blink;
                        }
                        break;
                }

                switch (row.BTN_TOP_RIGHT_STATE)
                {
                    case 1:
                        {
                            screen._topRightButtonState = ButtonState.Off;
                        }
                        break;
                    case 2:
                        {
                            screen._topRightButtonState = ButtonState.On;
                        }
                        break;
                    case 3:
                        {
                            screen._topRightButtonState = ButtonState.Blink;
                        }
                        break;
                }


                // One variable serves all six LCD texts and starts as Left. Alignment codes map 1
                // to Center, 2 to Left and 3 to Right; a code outside that range leaves align
                // unchanged, so that LCD takes the alignment of the one handled before it.
                // Example: bottom left code 3 followed by bottom right code 0 gives both Right.
                HorizontalAlignment align = HorizontalAlignment.Left;
                //bottom left
                switch (row.LCD_BOTTOM_LEFT_TEXT_ALIGN)
                {
                    case 1:
                        {
                            align = HorizontalAlignment.Center;
                        }
                        break;
                    case 2:
                        {
                            align = HorizontalAlignment.Left;
                        }
                        break;
                    case 3:
                        {
                            align = HorizontalAlignment.Right;
                        }
                        break;
                }

                screen._bottomLeftLCD.TokenizedText(row.LCD_BOTTOM_LEFT_TEXT, align);


                //bottom Right
                switch (row.LCD_BOTTOM_RIGHT_TEXT_ALIGN)
                {
                    case 1:
                        {
                            align = HorizontalAlignment.Center;
                        }
                        break;
                    case 2:
                        {
                            align = HorizontalAlignment.Left;
                        }
                        break;
                    case 3:
                        {
                            align = HorizontalAlignment.Right;
                        }
                        break;
                }

                // With an unknown alignment code this LCD reuses the bottom left alignment.
                screen._bottomRightLCD.TokenizedText(row.LCD_BOTTOM_RIGHT_TEXT, align);

                //middle left
                switch (row.LCD_MIDDLE_LEFT_TEXT_ALIGN)
                {
                    case 1:
                        {
                            align = HorizontalAlignment.Center;
                        }
                        break;
                    case 2:
                        {
                            align = HorizontalAlignment.Left;
                        }
                        break;
                    case 3:
                        {
                            align = HorizontalAlignment.Right;
                        }
                        break;
                }

                screen._middleLeftLCD.TokenizedText(row.LCD_MIDDLE_LEFT_TEXT, align);

                //middle right
                switch (row.LCD_MIDDLE_RIGHT_TEXT_ALIGN)
                {
                    case 1:
                        {
                            align = HorizontalAlignment.Center;
                        }
                        break;
                    case 2:
                        {
                            align = HorizontalAlignment.Left;
                        }
                        break;
                    case 3:
                        {
                            align = HorizontalAlignment.Right;
                        }
                        break;
                }

                screen._middleRightLCD.TokenizedText(row.LCD_MIDDLE_RIGHT_TEXT, align);

                //top line 1
                switch (row.LCD_TOP_1_TEXT_ALIGN)
                {
                    case 1:
                        {
                            align = HorizontalAlignment.Center;
                        }
                        break;
                    case 2:
                        {
                            align = HorizontalAlignment.Left;
                        }
                        break;
                    case 3:
                        {
                            align = HorizontalAlignment.Right;
                        }
                        break;
                }

                // The top LCD takes an explicit line number; 1 and 2 are within its two lines,
                // while a number above its line count would throw from TokenizedText.
                screen._topLCD.TokenizedText(1, row.LCD_TOP_1_TEXT, align);

                //top line 2
                switch (row.LCD_TOP_2_TEXT_ALIGN)
                {
                    case 1:
                        {
                            align = HorizontalAlignment.Center;
                        }
                        break;
                    case 2:
                        {
                            align = HorizontalAlignment.Left;
                        }
                        break;
                    case 3:
                        {
                            align = HorizontalAlignment.Right;
                        }
                        break;
                }

                screen._topLCD.TokenizedText(2, row.LCD_TOP_2_TEXT, align);



                // Screen ids are copied without checking, so a button can hold an id that no row
                // in the UIScreen table has.
                screen._topLeftScreenNumber = row.BTN_TOP_LEFT_SCREEN_ID;
                screen._topRightScreenNumber = row.BTN_TOP_RIGHT_SCREEN_ID;
                screen._middleLeftScreenNumber = row.BTN_MIDDLE_LEFT_SCREEN_ID; ;
                screen._middleRightScreenNumber = row.BTN_MIDDLE_RIGHT_SCREEN_ID;
                screen._bottomLeftScreenNumber = row.BTN_BOTTOM_LEFT_SCREEN_ID;
                screen._bottomRightScreenNumber = row.BTN_BOTTOM_RIGHT_SCREEN_ID;



                // Command strings are copied unchanged; token replacement only changes LCD text,
                // never these.
                screen._topLeftCommand = row.BTN_TOP_LEFT_COMMAND;
                screen._topRightCommand = row.BTN_TOP_RIGHT_COMMAND;
                screen._middleLeftCommand = row.BTN_MIDDLE_LEFT_COMMAND;
                screen._middleRightCommand = row.BTN_MIDDLE_RIGHT_COMMAND;
                screen._bottomLeftCommand = row.BTN_BOTTOM_LEFT_COMMAND;
                screen._bottomRightCommand = row.BTN_BOTTOM_RIGHT_COMMAND;


            }

            return screen;
        }
    }
}

using System;
using System.Data;
using System.IO;
using System.Reflection;

namespace RALVIDOR.Match.Module.Data
{
    /// <summary>
    /// The screens of the field control panel (FCUI), one UIScreen row per screen id: for each of the six buttons
    /// its lamp state (1 off, 2 on, 3 blink), the screen it leads to and its command, and for each LCD line its
    /// token template and alignment (1 center, 2 left, 3 right).
    /// </summary>
    public class UIScreenConfiguration : DataSet
    {
        /// <summary>The screens are read from this file beside the program, as the video switch options are.</summary>
        private const string DataFile = "DefaultData/UIScreenConfiguration.xml";

        public UIScreenConfiguration()
        {
            DataSetName = "UIScreenConfiguration";
            UIScreen = new UIScreenDataTable();
            Tables.Add(UIScreen);
        }

        public UIScreenDataTable UIScreen { get; private set; }

        /// <summary>
        /// Loads the screens from DefaultData/UIScreenConfiguration.xml; without that file there are no screens.
        /// </summary>
        public static UIScreenConfiguration LoadData()
        {
            UIScreenConfiguration data = new UIScreenConfiguration();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataFile);
            if (File.Exists(path))
            {
                data.ReadXml(path, XmlReadMode.IgnoreSchema);
            }
            return data;
        }

        public class UIScreenDataTable : DataTable
        {
            /// <summary>The columns are the screen id and the fields of UIScreenRow, under the same names.</summary>
            public UIScreenDataTable() : base("UIScreen")
            {
                Columns.Add("id", typeof(int));
                foreach (PropertyInfo field in typeof(UIScreenRow).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    Columns.Add(field.Name, field.PropertyType);
                }
            }

            protected override Type GetRowType()
            {
                return typeof(UIScreenRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new UIScreenRow(builder);
            }
        }

        public class UIScreenRow : DataRow
        {
            internal UIScreenRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int BTN_TOP_LEFT_STATE { get { return (int)this["BTN_TOP_LEFT_STATE"]; } }
            public int BTN_TOP_LEFT_SCREEN_ID { get { return (int)this["BTN_TOP_LEFT_SCREEN_ID"]; } }
            public int BTN_TOP_RIGHT_STATE { get { return (int)this["BTN_TOP_RIGHT_STATE"]; } }
            public int BTN_TOP_RIGHT_SCREEN_ID { get { return (int)this["BTN_TOP_RIGHT_SCREEN_ID"]; } }
            public int BTN_MIDDLE_LEFT_STATE { get { return (int)this["BTN_MIDDLE_LEFT_STATE"]; } }
            public int BTN_MIDDLE_LEFT_SCREEN_ID { get { return (int)this["BTN_MIDDLE_LEFT_SCREEN_ID"]; } }
            public int BTN_MIDDLE_RIGHT_STATE { get { return (int)this["BTN_MIDDLE_RIGHT_STATE"]; } }
            public int BTN_MIDDLE_RIGHT_SCREEN_ID { get { return (int)this["BTN_MIDDLE_RIGHT_SCREEN_ID"]; } }
            public int BTN_BOTTOM_LEFT_STATE { get { return (int)this["BTN_BOTTOM_LEFT_STATE"]; } }
            public int BTN_BOTTOM_LEFT_SCREEN_ID { get { return (int)this["BTN_BOTTOM_LEFT_SCREEN_ID"]; } }
            public int BTN_BOTTOM_RIGHT_STATE { get { return (int)this["BTN_BOTTOM_RIGHT_STATE"]; } }
            public int BTN_BOTTOM_RIGHT_SCREEN_ID { get { return (int)this["BTN_BOTTOM_RIGHT_SCREEN_ID"]; } }
            public int LCD_TOP_1_TEXT_ALIGN { get { return (int)this["LCD_TOP_1_TEXT_ALIGN"]; } }
            public int LCD_TOP_2_TEXT_ALIGN { get { return (int)this["LCD_TOP_2_TEXT_ALIGN"]; } }
            public int LCD_MIDDLE_LEFT_TEXT_ALIGN { get { return (int)this["LCD_MIDDLE_LEFT_TEXT_ALIGN"]; } }
            public int LCD_MIDDLE_RIGHT_TEXT_ALIGN { get { return (int)this["LCD_MIDDLE_RIGHT_TEXT_ALIGN"]; } }
            public int LCD_BOTTOM_LEFT_TEXT_ALIGN { get { return (int)this["LCD_BOTTOM_LEFT_TEXT_ALIGN"]; } }
            public int LCD_BOTTOM_RIGHT_TEXT_ALIGN { get { return (int)this["LCD_BOTTOM_RIGHT_TEXT_ALIGN"]; } }
            public string BTN_TOP_LEFT_COMMAND { get { return (string)this["BTN_TOP_LEFT_COMMAND"]; } }
            public string BTN_TOP_RIGHT_COMMAND { get { return (string)this["BTN_TOP_RIGHT_COMMAND"]; } }
            public string BTN_MIDDLE_LEFT_COMMAND { get { return (string)this["BTN_MIDDLE_LEFT_COMMAND"]; } }
            public string BTN_MIDDLE_RIGHT_COMMAND { get { return (string)this["BTN_MIDDLE_RIGHT_COMMAND"]; } }
            public string BTN_BOTTOM_LEFT_COMMAND { get { return (string)this["BTN_BOTTOM_LEFT_COMMAND"]; } }
            public string BTN_BOTTOM_RIGHT_COMMAND { get { return (string)this["BTN_BOTTOM_RIGHT_COMMAND"]; } }
            public string LCD_TOP_1_TEXT { get { return (string)this["LCD_TOP_1_TEXT"]; } }
            public string LCD_TOP_2_TEXT { get { return (string)this["LCD_TOP_2_TEXT"]; } }
            public string LCD_MIDDLE_LEFT_TEXT { get { return (string)this["LCD_MIDDLE_LEFT_TEXT"]; } }
            public string LCD_MIDDLE_RIGHT_TEXT { get { return (string)this["LCD_MIDDLE_RIGHT_TEXT"]; } }
            public string LCD_BOTTOM_LEFT_TEXT { get { return (string)this["LCD_BOTTOM_LEFT_TEXT"]; } }
            public string LCD_BOTTOM_RIGHT_TEXT { get { return (string)this["LCD_BOTTOM_RIGHT_TEXT"]; } }
        }
    }
}

using System;
using System.Windows.Forms;
using Setup.Properties;

namespace Setup
{
    /// <summary>
    /// Диалог подтверждения выхода из программы установки.
    /// </summary>
    public partial class ExitDialog : Form
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public ExitDialog()
        {
            InitializeComponent();
            Icon = Resources.install;

            Program.FormLocalizer.LocalizeForm(this, Program.CurrentCulture);
        }

        #region События

        /// <summary>
        /// Обработчик события клика по кнопке "Нет".
        /// </summary>
        /// <param name="sender"> Объект, инициировавший событие. </param>
        /// <param name="e"> Аргументы события. </param>
        private void NoBtn_Click(object sender, EventArgs e)
        {
            // Hides rather than closes, so this instance stays usable; the button's
            // DialogResult.No still returns control to a ShowDialog caller.
            Hide();
        }

        /// <summary>
        /// Обработчик события клика по кнопке "Да".
        /// </summary>
        /// <param name="sender"> Объект, инициировавший событие. </param>
        /// <param name="e"> Аргументы события. </param>
        private void YesBtn_Click(object sender, EventArgs e)
        {
            // Ends the whole setup, closing every open form, not just this dialog.
            Application.Exit();
        }

        #endregion
    }
}

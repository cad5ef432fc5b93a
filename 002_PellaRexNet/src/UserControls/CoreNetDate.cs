/*
 * Date entry control built from a masked text box and a calendar button. On leaving the box,
 * AjustaData completes a partly typed date, expands short years and clamps the result to
 * DataMinima and DataMaxima. The text turns red while it is incomplete or not a valid date. The
 * calendar opens FrmCalendario beside the box, seeded with the typed date or today, and writes
 * back the chosen date. F3 fills in today's date and F5 opens the calendar.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PellaRex.Net.Modelos;
using PellaRex.Net.Forms;
using System.Drawing;

namespace PellaRex.Net.UserControls
{
    public partial class CoreNetDate : UserControl
    {
        public CoreNetDate()
        {
            InitializeComponent();
        }
        #region Declaração Variaveis

        private DateTime _dataMinima = DateTimePicker.MinimumDateTime;
        private DateTime _dataMaxima = DateTimePicker.MaximumDateTime;
        #endregion

        #region Propriedades

        public DateTime DataMinima
        {
            get { return _dataMinima; }
            set { _dataMinima = value; }
        }
        public DateTime DataMaxima
        {
            get { return _dataMaxima; }
            set
            {
                // A default DateTime (year 1) is taken as unset and replaced by DataMinima plus
                // 3000 years, using whatever DataMinima holds at the moment of assignment.
                if (value.Year == 1)
                    value = DataMinima.AddYears(3000);

                _dataMaxima = value;
            }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// "Today" for F3, the calendar and the fallback, read at each use.
        /// </summary>
        private static DateTime _dataNow => DateTime.Now;

        /// <summary>
        /// Metodo para ajustar a data completando o ano informado com menos de quatro digitos
        /// </summary>
        private string AjustaData(string data)
        {
            // Today's date is the result whenever the text does not split into three parts or the
            // year part is not a number, such as an empty year.
            string ret = _dataNow.ToString("dd/MM/yyyy");

            try
            {
                string[] dataAux = data.Split('/');

                for (int i = 0; i < 3; i++)
                {
                    // Prompt underscores become spaces and are trimmed; day and month are then
                    // left-padded, so "5" becomes "05".
                    dataAux[i] = dataAux[i].Replace('_', ' ').Trim();

                    if (i <= 1)
                        dataAux[i] = dataAux[i].PadLeft(2, '0');
                    else
                    {
                        int ano = Convert.ToInt32(dataAux[i]);

                        // Year expansion by digit count: "7" gives "2007", "123" gives "2123", and
                        // four digits stay as typed.
                        switch (dataAux[i].Count())
                        {
                            case 1:
                                dataAux[i] = "200" + dataAux[i];
                                break;
                            case 2:
                                // A two-digit year goes to the 2000s when it is less than ten
                                // above the current year's last two digits. With those digits at
                                // 20, "29" gives 2029 and "35" gives 1935, while "05" gives 2005
                                // because a negative difference also counts.
                                if ((ano - Convert.ToInt32(_dataNow.Year.ToString().Substring(2, 2))) < 10)
                                    dataAux[i] = "20" + dataAux[i];
                                else
                                    dataAux[i] = "19" + dataAux[i];
                                break;
                            case 3:
                                dataAux[i] = "2" + dataAux[i];
                                break;
                        }
                    }
                }
                ret = (dataAux[0] + "/" + dataAux[1] + "/" + dataAux[2]);

                // The clamps run only if the assembled string parses. If Convert.ToDateTime
                // throws, the assembled string is returned unclamped.
                if (Convert.ToDateTime(ret) < DataMinima)
                    ret = DataMinima.ToString("dd/MM/yyyy");

                if (Convert.ToDateTime(ret) > DataMaxima)
                    ret = DataMaxima.ToString("dd/MM/yyyy");
            }
            catch { }

            return ret;
        }

        private void mskControle_Leave(object sender, EventArgs e)
        {
            string dt = AjustaData(mskControle.Text);
            // The adjusted string is written back only when IsDate accepts it; otherwise the typed
            // text stays.
            if (PellaRexNet.Me.Library.IsDate(dt))
            {
                mskControle.Text = dt;
            }
        }

        private void SetMaskedTextBoxSelectAll(MaskedTextBox controle)
        {
            controle.Focus();
            controle.SelectAll();
        }
        #endregion

        #region Eventos

        private void mskControle_Enter(object sender, EventArgs e)
        {
            // Select-all is queued with BeginInvoke so it runs after the Enter handler returns
            // rather than during the focus change.
            this.BeginInvoke((Action)(() => { SetMaskedTextBoxSelectAll(sender as MaskedTextBox); }));
        }

        private void LinearDate_Resize(object sender, EventArgs e)
        {
            // Width is fixed to the box plus the button plus one pixel, and height to the box,
            // whatever size the parent assigns.
            this.Width = mskControle.Width + btnCalendario.Width + 1;
            this.Height = mskControle.Height;
        }

        private void btnCalendario_Click(object sender, EventArgs e)
        {
            DateTime dataCalendario = _dataNow;
            // The calendar opens on the typed date when it is valid, otherwise on today.
            if (PellaRexNet.Me.Library.IsDate(mskControle.Text)) dataCalendario = Convert.ToDateTime(mskControle.Text);

            var modelo = new MUserControlCalendario { DataAtual = dataCalendario, DataMinima = DataMinima, DataMaxima = DataMaxima };

            using (FrmCalendario calendario = new FrmCalendario(modelo))
            {
                Point pt = this.PointToScreen(Point.Empty); //convert de this control origin to screen coordinates
                pt.X += mskControle.Width; //add same width as TextBox

                calendario.Location = pt; //give new location to form
                calendario.StartPosition = FormStartPosition.Manual; //set StartPosition to manual

                calendario.ShowDialog();

                // Year 1 is the default DateTime, read as no date chosen, so the box is left
                // unchanged.
                if (calendario.ModeloCalendario.DataAtual.Year != 1)
                    mskControle.Text = calendario.ModeloCalendario.DataAtual.ToString("dd/MM/yyyy");

                mskControle.Focus();
            }
        }

        private void LinearDate_Load(object sender, EventArgs e)
        {
            LinearDate_Resize(sender, e);
            mskControle.Text = "";
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Bindable(true)]
        [DefaultValue(typeof(string), "")]
        public override string Text
        {
            // Text is forwarded to the masked box in both directions.
            get
            {
                return mskControle.Text;
            }
            set
            {
                mskControle.Text = value;
            }
        }

        private void mskControle_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // F3 writes today's date; F5 reuses the calendar button handler.
                case Keys.F3:
                    mskControle.Text = _dataNow.ToString("dd/MM/yyyy");
                    break;
                case Keys.F5:
                    btnCalendario_Click(sender, e);
                    break;
            }
        }

        private void mskControle_TextChanged(object sender, EventArgs e)
        {
            // Red while the mask is incomplete; once it is full, black only if IsDate accepts the
            // text.
            if (!mskControle.MaskFull)
            {
                mskControle.ForeColor = Color.Red;
            }
            else
            {
                mskControle.ForeColor = PellaRexNet.Me.Library.IsDate(mskControle.Text) ? Color.Black : Color.Red;
            }
        }
        #endregion
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace BMS_Upgrade
{
    /// <summary>
    /// UI helpers for FrmMain. Most are called from worker threads, so each runs its work through
    /// Invoke when the control asks for it.
    /// </summary>
    public class UiMethod
    {
        public bool IsEnglish = false;

        private void Run(Control control, MethodInvoker action)
        {
            // Marshals through the form: a control whose handle is not yet created (the record
            // grid before its tab is shown) does not know its thread under Mono.
            Control owner = control.TopLevelControl ?? control;
            if (owner.InvokeRequired)
            {
                owner.Invoke(action);
            }
            else
            {
                action();
            }
        }

        public void MessageBox(Form owner, string text, string caption)
        {
            Run(owner, () => System.Windows.Forms.MessageBox.Show(owner, text, caption));
        }

        /// <summary>
        /// Asks an OK/Cancel question and returns the answer.
        /// </summary>
        public DialogResult AskMsgBox(Form owner, string text)
        {
            DialogResult result = DialogResult.None;
            Run(owner, () => result = System.Windows.Forms.MessageBox.Show(owner, text, "Tips", MessageBoxButtons.OKCancel, MessageBoxIcon.Question));
            return result;
        }

        public void SetControlText(Control control, string text)
        {
            Run(control, () => control.Text = text);
        }

        public void SetControlForeColor(Control control, Color color)
        {
            Run(control, () => control.ForeColor = color);
        }

        public void SetControlBackColor(Control control, Color color)
        {
            Run(control, () => control.BackColor = color);
        }

        public void SetControlEnabled(Control control, bool enabled)
        {
            Run(control, () => control.Enabled = enabled);
        }

        public void SetProgressBarValue(ProgressBar progressBar, int value)
        {
            Run(progressBar, () => progressBar.Value = value);
        }

        public void SetListBoxAdd(ListBox listBox, string text)
        {
            Run(listBox, () => listBox.Items.Add(text));
        }

        public void ComboxItemClear(ComboBox comboBox)
        {
            Run(comboBox, () => comboBox.Items.Clear());
        }

        public void ComboxItemAdd(ComboBox comboBox, string item)
        {
            Run(comboBox, () => comboBox.Items.Add(item));
        }

        /// <summary>
        /// Adds one row whose cells are the items, in column order.
        /// </summary>
        public void AddDataInForm(DataGridView dataGridView, string[] items)
        {
            Run(dataGridView, () => dataGridView.Rows.Add(items));
        }

        /// <summary>
        /// CRC-16/Modbus of the first len bytes: start 0xFFFF, reflected polynomial 0xA001.
        /// </summary>
        public uint GetCRC16_Calc(byte[] datas, ushort len)
        {
            uint crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= datas[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }
            return crc;
        }
    }
}

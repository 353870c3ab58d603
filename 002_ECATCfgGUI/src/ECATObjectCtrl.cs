using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using ECATCfg;

namespace ECATCfgGUI
{
    /// <summary>
    /// Base of the user controls the factory creates: one labelled editor per row, bound two-way to
    /// the object (the DataContext), so a refused value (a setter exception) shows as a validation
    /// error. Editors are named by their property path, grids by the control name ECATError gives.
    /// </summary>
    internal abstract class ECATObjectCtrl : UserControl
    {
        private readonly Grid m_grid = new Grid { Margin = new Thickness(4) };
        private readonly Dictionary<string, Control> m_ctrls = new Dictionary<string, Control>();
        private WrapPanel m_dlgButtons;

        protected ECATObjectCtrl(object obj)
        {
            DataContext = obj;
            m_grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            m_grid.ColumnDefinitions.Add(new ColumnDefinition());
            Content = new ScrollViewer { Content = m_grid, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        private void AddRow(string label, string name, Control ctrl)
        {
            int row = m_grid.RowDefinitions.Count;
            m_grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var lbl = new Label { Content = label };
            Grid.SetRow(lbl, row);
            m_grid.Children.Add(lbl);
            ctrl.Margin = new Thickness(2);
            Grid.SetRow(ctrl, row);
            Grid.SetColumn(ctrl, 1);
            m_grid.Children.Add(ctrl);
            m_ctrls[name] = ctrl;
        }

        private static Binding Bind(string path, bool readOnly = false)
        {
            return new Binding(path) { Mode = readOnly ? BindingMode.OneWay : BindingMode.TwoWay, ValidatesOnExceptions = true };
        }

        protected void AddText(string label, string path, bool readOnly = false)
        {
            var txt = new TextBox { IsReadOnly = readOnly };
            txt.SetBinding(TextBox.TextProperty, Bind(path, readOnly));
            AddRow(label, path, txt);
        }

        protected void AddCheck(string label, string path)
        {
            var chk = new CheckBox { VerticalAlignment = VerticalAlignment.Center };
            chk.SetBinding(ToggleButton.IsCheckedProperty, Bind(path));
            AddRow(label, path, chk);
        }

        /// <summary>
        /// A choice of key/value pairs (the value shown, the key stored).
        /// </summary>
        protected void AddCombo(string label, string path, IEnumerable items)
        {
            var cmb = new ComboBox { ItemsSource = items, DisplayMemberPath = "Value", SelectedValuePath = "Key" };
            cmb.SetBinding(Selector.SelectedValueProperty, Bind(path));
            AddRow(label, path, cmb);
        }

        protected DataGrid AddGrid(string label, string name, IEnumerable items, params DataGridColumn[] columns)
        {
            var grid = new DataGrid { ItemsSource = items, AutoGenerateColumns = false, CanUserAddRows = false, CanUserDeleteRows = false, MaxHeight = 300 };
            foreach (var col in columns)
                grid.Columns.Add(col);
            AddRow(label, name, grid);
            return grid;
        }

        protected static DataGridColumn TextColumn(string header, string path, bool readOnly = false)
        {
            return new DataGridTextColumn { Header = header, Binding = Bind(path, readOnly), IsReadOnly = readOnly };
        }

        protected static DataGridColumn CheckColumn(string header, string path)
        {
            return new DataGridCheckBoxColumn { Header = header, Binding = Bind(path) };
        }

        /// <summary>
        /// A choice of the given objects, shown by their displayPath property.
        /// </summary>
        protected static DataGridColumn ComboColumn(string header, string path, IEnumerable items, string displayPath)
        {
            return new DataGridComboBoxColumn { Header = header, ItemsSource = items, DisplayMemberPath = displayPath, SelectedItemBinding = Bind(path) };
        }

        /// <summary>
        /// A button in the row of dialog buttons: it shows the dialog that create returns (nothing when
        /// that is null), with the global resource dictionary merged.
        /// </summary>
        protected void AddDialogButton(string text, Func<Window> create)
        {
            if (m_dlgButtons == null)
            {
                m_dlgButtons = new WrapPanel();
                AddRow("Dialogs", "dlgButtons", new ContentControl { Content = m_dlgButtons });
            }
            var but = new Button { Content = text, Margin = new Thickness(2), Padding = new Thickness(6, 1, 6, 1) };
            but.Click += (s, e) =>
            {
                Window dlg = create();
                if (dlg == null)
                    return;
                ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
                dlg.ShowDialog();
            };
            m_dlgButtons.Children.Add(but);
        }

        /// <summary>
        /// Once shown, focuses the control the error names (its CtrlName, else the editor of its
        /// PropertyName) and selects the error's sub-item in it.
        /// </summary>
        protected void ShowError(ECATError err)
        {
            Control ctrl;
            if (err == null || !m_ctrls.TryGetValue(err.CtrlName ?? err.PropertyName ?? "", out ctrl))
                return;
            Loaded += (s, e) =>
            {
                var selector = ctrl as Selector;
                if (selector != null && err.SubItem != null)
                {
                    selector.SelectedItem = err.SubItem;
                    if (ctrl is DataGrid)
                        ((DataGrid)ctrl).ScrollIntoView(err.SubItem);
                }
                ctrl.BringIntoView();
                ctrl.Focus();
            };
        }
    }
}

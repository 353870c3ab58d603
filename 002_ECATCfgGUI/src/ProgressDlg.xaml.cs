/*
 * Modal progress window that runs either a single action or one action per list item on the thread
 * pool, starting the first time it is activated. It closes with DialogResult true on completion,
 * false on cancellation and null on failure. Callers configure it with SetActionOnList or
 * SetSingleAction before ShowDialog. Actions can watch CancToken, which the close button and
 * closing the window cancel.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;


namespace ECATCfgGUI
{
	partial class ProgressDlg : Window
	{
		enum ActionType { singleAction, actionOnList };

		public enum ErrorBehaviour { abortOnError, continueOnError, askOnError }

		// ---

		ActionType m_actionType;
		bool m_activated;

		CancellationTokenSource m_cts;
		Progress<double> m_progress;

		// action single routine
		Action m_singleAction;

		// action on list
		Action<int, Object> m_actionOnList;
		System.Collections.IList m_list;
		ErrorBehaviour m_errorBehaviour;

		// ---

		public ProgressDlg(string title)
		{
			InitializeComponent();

			lblTitle.Content = title;
			m_progress = new Progress<double>(UpdateProgress);
			m_cts = new CancellationTokenSource();
		}

		private void UpdateProgress(double value)
		{
			barProgress.Value = value;
			lblProgress.Content = String.Format("{0} / {1}", (int)value, barProgress.Maximum);
		}

		protected override void OnActivated(EventArgs e)
		{
			// called everytime the dialog gets activated; 
			// only the first time the task is invoked

			if (m_activated)
				return;

			// Set before the work starts, so activating the window again, for example after the
			// error prompt, does not run it a second time.
			m_activated = true;

			switch (m_actionType)
			{
				case ActionType.singleAction:
					DoSingleAction();
					break;
				case ActionType.actionOnList :
					DoActionOnList();
					break;
			}
		}

		private async void DoSingleAction()
		{
			if (m_singleAction == null)
				throw new ArgumentNullException("m_singleAction");

			UpdateProgress(barProgress.Minimum);

			bool? dlgResult;
			try
			{
				await Task.Run(() =>
				{
					m_singleAction();
				});

				dlgResult = true;
			}
			catch (OperationCanceledException)
			{
				dlgResult = false;
			}
			catch (Exception)
			{
				dlgResult = null;
			}

			// Setting DialogResult already closes a dialog opened with ShowDialog. A window the user
			// closed while the work ran is no longer shown, and its DialogResult can't be set.
			if (IsVisible)
			{
				DialogResult = dlgResult;
				Close();
			}
		}

		private async void DoActionOnList()
		{
			// action on items in 'list'
			// e.g. write objects to DOs

			if (m_actionOnList == null || m_list == null)
				throw new ArgumentNullException("m_actionOnList");

			UpdateProgress(barProgress.Minimum);

			bool? dlgResult = true;
			for (int i = 0; i < m_list.Count; i++)
			{
				try
				{
					// Each task is awaited before i advances, so the lambda sees the current i and
					// items run strictly in order.
					await Task.Run(() => {
						m_actionOnList(i, m_list[i]);
					});
				}
				catch (OperationCanceledException)
				{
					dlgResult = false;
					break;
				}
				catch (Exception ex)
				{
					// With continueOnError neither branch applies, so the failed item is skipped
					// and the loop goes on.
					if (m_errorBehaviour == ErrorBehaviour.askOnError)
					{
						if (MessageBox.Show("ERROR: " + ex.Message + "\n\nContinue anyway?", null, MessageBoxButton.OKCancel, MessageBoxImage.Error) != MessageBoxResult.OK)
						{
							dlgResult = null;
							break;
						}
					}
					else if (m_errorBehaviour == ErrorBehaviour.abortOnError)
					{
						dlgResult = null;
						break;
					}
				}

				// The label shows items processed, for example "3 / 10".
				UpdateProgress(i + 1);

				// A cancel takes effect after the current item finishes, even if the action never
				// checks the token.
				if (m_cts.IsCancellationRequested)
				{
					dlgResult = false;
					break;
				}
			}

			if (IsVisible)
			{
				DialogResult = dlgResult;
				Close();
			}
		}

		private void butClose_Click(object sender, RoutedEventArgs e)
		{
			m_cts.Cancel();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Every close, including the Close call after the work ends, cancels the token, so an
			// action that checks it stops.
			m_cts.Cancel();
		}

		// ---

		public IProgress<double> Progress
		{
			get { return m_progress; }
		}

		public CancellationToken CancToken
		{
			get { return m_cts.Token; }
		}

		// ---

		public void SetActionOnList(System.Collections.IList list, ErrorBehaviour errorBehaviour, Action<int, Object> act)
		{
			m_actionType = ActionType.actionOnList;
			barProgress.Minimum = 0;
			// The maximum is the item count, so the bar fills after the last item.
			barProgress.Maximum = list.Count;

			m_errorBehaviour = errorBehaviour;
			m_actionOnList = act;
			m_list = list;
		}

		public void SetSingleAction(double progressMin, double progressMax, Action act)
		{
			m_actionType = ActionType.singleAction;
			barProgress.Minimum = progressMin;
			barProgress.Maximum = progressMax;

			m_singleAction = act;
		}
	}
}

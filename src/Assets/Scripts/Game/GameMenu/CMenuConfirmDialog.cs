/*
 * Shows a message dialog in one of two modes: info, with a single close button, or confirm, with
 * ok and no buttons. When the dialog closes, it runs the callback of whichever button was pressed.
 * A click stores the chosen callback and asks the manager to close this dialog. Close then runs
 * that callback, or onClose if the dialog was closed some other way.
 */
namespace SolvoTix
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;

	public abstract class CMenuConfirmDialog : CMenuBase
	{
		[SerializeField]
		protected GameObject okButton;
		[SerializeField]
		protected GameObject noButton;
		[SerializeField]
		protected GameObject closeButton;
		[SerializeField]
		private Text content;
		protected System.Action onClose;
		protected System.Action onOk;
		protected System.Action selectedAction;
		private bool isInited;
		public void InitAsInfo(string pText, System.Action pOnClose = null)
		{
			Init();
			CUtils.SetActive(okButton, false);
			CUtils.SetActive(noButton, false);
			if (closeButton)
			{
				CUtils.SetActive(closeButton, true);
			}

			content.text = pText;
			onClose = pOnClose;
		}

		public void InitAsConfirm(string pText, System.Action pOnOk, System.Action pOnNo)
		{
			Init();
			CUtils.SetActive(okButton, true);
			CUtils.SetActive(noButton, true);

			if (closeButton)
			{
				CUtils.SetActive(closeButton, false);

			}

			content.text = pText;
			onOk = pOnOk;
			onClose = pOnNo;
		}

		/// <summary>
		/// Close is not an iterator, so the callback runs as soon as DisableMenu calls it, before
		/// the close animation plays.
		/// </summary>
		public override IEnumerator Close(bool pCloseInterupted, bool pPlayAnim)
		{
			if (selectedAction == null)
			{
				if (onClose != null)
				{
					onClose();
				}
			}
			else
			{
				selectedAction();
			}

			return base.Close(pCloseInterupted, pPlayAnim);
		}

		public virtual void button_Ok()
		{
			selectedAction = onOk;
			CloseThisMenu();
		}

		public virtual void button_Close()
		{
			selectedAction = onClose;
			CloseThisMenu();
		}

		/// <summary>
		/// Clears the previous choice on every show; button listeners are attached only once, so a
		/// click does not fire twice.
		/// </summary>
		private void Init()
		{
			selectedAction = null;
			if (isInited)
			{
				return;
			}

			if (okButton != null)
			{
				okButton.GetComponent<Button>().onClick.AddListener(button_Ok);
			}

			if (noButton != null)
			{
				noButton.GetComponent<Button>().onClick.AddListener(button_Close);
			}

			if (closeButton != null)
			{
				closeButton.GetComponent<Button>().onClick.AddListener(button_Close);
			}

			isInited = true;
		}
	}
}

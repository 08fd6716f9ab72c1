/*
 * Provides three account dialogs: registration, sign-in, and a user-info view with sign-out. Each
 * Show slides mainPanel in from x = -1080 to 0 over 0.25 s. Each Hide slides it to x = 1080 and
 * deactivates the object when the tween completes. SetUpdate(true) keeps both moves running under
 * any Time.timeScale. Register and sign-in disable their button each frame until the required
 * fields are filled. On click they validate locally, show a localized popup next to the offending
 * field, and MD5-hash the password. They then send a request through the net button and block
 * input until it answers. Success exits the dialog with OK, and failure shows the message for the
 * response code.
 */
using System;
using DG.Tweening;
using AlviTec;
using CibaLua;
using WelveNo;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
using System.Text.RegularExpressions;



public class VSMsgBoxRegister : CibaModalDialog
{
	public CibaNetButton buttonRegister = null;

	public GameObject mainPanel;
	public InputField inputNickName;
	public InputField inputPhoneNumber;
	public InputField inputEmail;
	public InputField inputPassword;
	public InputField inputPasswordConfirm;
	/// <summary>
	/// Set by Init; it chooses UserAPI.NewRegister when true or UserAPI.Register when false.
	/// OnClickRegister reads it, so Init belongs before the dialog is used.
	/// </summary>
	bool newOrGuest;

	void Awake()
	{
		buttonRegister.AddListener(OnClickRegister);
		inputNickName.onEndEdit.AddListener(x =>
		{

		});
		inputPhoneNumber.onEndEdit.AddListener(x =>
		{

		});
		inputEmail.onEndEdit.AddListener(x =>
		{
			// Email is lowercased once editing ends, so validation and the request see the
			// lowercase form.
			inputEmail.text = x.ToLower();
		});
		inputPassword.onEndEdit.AddListener(x =>
		{

		});
	}

	public override void Show()
	{
		gameObject.SetActive(true);
		// The slide-in starts from a reset position, so a Show interrupting a Hide does not begin
		// mid-slide.
		this.shown = true;

		DOTween.Kill(mainPanel.transform);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(-1080, 0.25f).From().SetUpdate(true);

		inputNickName.ActivateInputField();
	}

	public override void Hide()
	{
		this.shown = false;

		DOTween.Kill(this);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(1080, 0.25f).SetUpdate(true).OnComplete(() =>
		{
			gameObject.SetActive(false);
		});
	}

	public void Init(bool newOrGuest)
	{
		this.newOrGuest = newOrGuest;
	}

	/// <summary>
	/// Re-evaluated every frame; all five fields must be non-empty, though contents are checked
	/// only on click.
	/// </summary>
	void Update()
	{
		if (inputNickName.text != string.Empty && inputPhoneNumber.text != string.Empty && inputEmail.text != string.Empty && inputPassword.text != string.Empty
			 && inputPasswordConfirm.text != string.Empty)
		{
			buttonRegister.GetComponent<Button>().interactable = true;
		}
		else
		{
			buttonRegister.GetComponent<Button>().interactable = false;
		}
	}

	bool IsEmail(string email)
	{
		string pattern = @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";
		return Regex.IsMatch(email, pattern);
	}

	/// <summary>
	/// Digits only and at least 8 of them. An empty string passes the regex but fails the length
	/// test, and "1234567" fails too.
	/// </summary>
	bool IsPhoneNumber(string number)
	{
		string pattern = @"^[0-9]*$";
		if (!Regex.IsMatch(number, pattern))
			return false;
		if (number.Length < 8)
			return false;
		return true;
	}
	/// <summary>
	/// Returns true on the first specChar character found anywhere in str; for example, "ab c" is
	/// rejected because of the space.
	/// </summary>
	public static bool HasSpecChar(string str)
	{
		for (int i = 0; i < specChar.Length; i++)
		{
			if (str.Contains(specChar.Substring(i, 1)))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks run in order (nickname length ≥ 2 after trimming, bad words, special characters,
	/// email, phone, password length ≥ 6, confirmation), and the first failure stops the click.
	/// Only the bad-word check clears its field. Passwords are not trimmed.
	/// </summary>
	public void OnClickRegister(CibaButton b)
	{
		CibaNetButton netButton = b as CibaNetButton;

		string nickName = inputNickName.text.Trim();
		string phone = inputPhoneNumber.text.Trim();
		string email = inputEmail.text.Trim();
		string password = inputPassword.text;
		string passwordConfirm = inputPasswordConfirm.text;

		Vector2 popPoint;
		if (nickName.Length < 2)
		{
			popPoint = CibaPopupWindowHelper.GetPopupWorldPoint(inputNickName.transform as RectTransform, new Vector2(0, 1));
			CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("UserErrorMsg", "NickNameIsShort"), popPoint);
			inputNickName.ActivateInputField();
			return;
		}
		if (!CibaLocalization.badWordMask.Check(nickName))
		{
			popPoint = CibaPopupWindowHelper.GetPopupWorldPoint(inputNickName.transform as RectTransform, new Vector2(0, 1));
			CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("UserErrorMsg", "NickNameContainsBadWord"), popPoint);
			inputNickName.text = string.Empty;
			inputNickName.ActivateInputField();
			return;
		}
		if (HasSpecChar(nickName))
		{
			popPoint = CibaPopupWindowHelper.GetPopupWorldPoint(inputNickName.transform as RectTransform, new Vector2(0, 1));
			CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("UserErrorMsg", "StringContainsSpecChar"), popPoint);
			inputNickName.ActivateInputField();
			return;
		}
		if (!IsEmail(email))
		{
			popPoint = CibaPopupWindowHelper.GetPopupWorldPoint(inputEmail.transform as RectTransform, new Vector2(0, 1));
			CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("UserErrorMsg", "EMailInputInvalid"), popPoint);
			inputEmail.ActivateInputField();
			return;
		}
		if (!IsPhoneNumber(phone))
		{
			popPoint = CibaPopupWindowHelper.GetPopupWorldPoint(inputPhoneNumber.transform as RectTransform, new Vector2(0, 1));
			CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("UserErrorMsg", "PhoneNumberInvalid"), popPoint);
			inputPhoneNumber.ActivateInputField();
			return;
		}
		if (password.Length < 6)
		{
			popPoint = CibaPopupWindowHelper.GetPopupWorldPoint(inputPassword.transform as RectTransform, new Vector2(0, 1));
			CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("UserErrorMsg", "PasswordIsShort"), popPoint);
			inputPassword.ActivateInputField();
			return;
		}
		if (password != passwordConfirm)
		{
			// A mismatch is reported at the password field, not the confirmation field.
			popPoint = CibaPopupWindowHelper.GetPopupWorldPoint(inputPassword.transform as RectTransform, new Vector2(0, 1));
			CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("UserErrorMsg", "PasswordConfirmDismatch"), popPoint);
			inputPassword.ActivateInputField();
			return;
		}

		// Only the hash is passed to UserAPI.
		password = CibaSecurity.MD5(password, true);

		CibaRequest req =
			newOrGuest ?
				UserAPI.NewRegister(nickName, phone, email, password) :
				UserAPI.Register(nickName, phone, email, password);

		req.AddRspSucc(r =>
		{
			CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.OK);
		}).
		AddRspFail(r =>
		{
			// On failure the popup anchors to the clicked button rather than to a field.
			Vector2 _popPoint = CibaPopupWindowHelper.GetPopupWorldPoint(b.transform as RectTransform, new Vector2(0, 1));
			CibaPopupTextWindow.ShowMsg(RspCode.GetMsg(r.rspCode), _popPoint);
		});

		netButton.RTRequestMode(req);
		FullScreenBlockController.ShowInputBlockRspWaitingScreen(req);
	}

	/// <summary>
	/// Contains space, newline, tab, ASCII punctuation and full-width punctuation, each tested as a
	/// single character by HasSpecChar.
	/// </summary>
	static string specChar = " \n\t`~!@#$%^&*()_+<>?:{},.\\/;\"'[]·！#￥（——）：；“”‘、，|《。》？、【】";
}

public class VSMsgBoxSignIn : CibaModalDialog
{
	public CibaNetButton buttonSignIn = null;

	public GameObject mainPanel;
	public InputField inputPhoneNumberOrEMail;
	public InputField inputPassword;

	void Awake()
	{
		buttonSignIn.AddListener(OnClickSignIn);
		inputPhoneNumberOrEMail.onEndEdit.AddListener(x =>
		{
		});
	}

	public override void Show()
	{
		gameObject.SetActive(true);
		this.shown = true;

		DOTween.Kill(mainPanel.transform);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(-1080, 0.25f).From().SetUpdate(true);

		inputPhoneNumberOrEMail.ActivateInputField();
	}

	public override void Hide()
	{
		this.shown = false;

		DOTween.Kill(this);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(1080, 0.25f).SetUpdate(true).OnComplete(() =>
		{
			gameObject.SetActive(false);
		});
	}

	void Update()
	{
		if (inputPhoneNumberOrEMail.text != string.Empty
			&& inputPassword.text != string.Empty)
		{
			buttonSignIn.GetComponent<Button>().interactable = true;
		}
		else
		{
			buttonSignIn.GetComponent<Button>().interactable = false;
		}
	}

	bool IsEmail(string email)
	{
		string pattern = @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";
		return Regex.IsMatch(email, pattern);
	}

	bool IsPhoneNumber(string number)
	{
		string pattern = @"^[0-9]*$";
		if (!Regex.IsMatch(number, pattern))
			return false;

		if (number.Length < 8)
			return false;
		return true;
	}

	public void OnClickSignIn(CibaButton b)
	{
		CibaNetButton netButton = b as CibaNetButton;

		string phoneNumber = string.Empty;
		string email = string.Empty;
		string password = inputPassword.text;
		string s = inputPhoneNumberOrEMail.text.Trim();

		// Input containing '@' is tried only as an email, and any other input only as a phone
		// number. Whichever check fails leaves both values empty, which the next test reports.
		if (s.Contains("@"))
		{
			if (IsEmail(s))
			{
				email = s;
			}
		}
		else
		{
			if (IsPhoneNumber(s))
			{
				phoneNumber = s;
			}
		}

		if (phoneNumber == string.Empty && email == string.Empty)
		{
			Vector2 popPoint = CibaPopupWindowHelper.GetPopupWorldPoint(b.transform as RectTransform, new Vector2(0, 1));
			CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("UserErrorMsg", "PhoneNumberOrEMailInputInvalid"), popPoint);
			inputPhoneNumberOrEMail.ActivateInputField();
			return;
		}

		password = CibaSecurity.MD5(password, true);

		// Exactly one of phoneNumber and email is non-empty here.
		CibaRequest req = UserAPI.SignIn(phoneNumber, email, password);
		req.AddRspSucc(r =>
		{
			CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.OK);
		}).AddRspFail(r =>
		{
			Vector2 popPoint = CibaPopupWindowHelper.GetPopupWorldPoint(b.transform as RectTransform, new Vector2(0, 1));
			CibaPopupTextWindow.ShowMsg(RspCode.GetMsg(r.rspCode), popPoint);
			// A failed sign-in clears the password and refocuses the account field.
			inputPassword.text = string.Empty;
			inputPhoneNumberOrEMail.ActivateInputField();
		});

		netButton.RTRequestMode(req);
		FullScreenBlockController.ShowInputBlockRspWaitingScreen(req);
	}
}

public class VSMsgBoxUserInfo : CibaModalDialog
{
	public GameObject mainPanel;
	public Text textNickName;
	public Text textPhoneNumber;
	public Text textEmail;

	public override void Show()
	{
		gameObject.SetActive(true);
		this.shown = true;

		DOTween.Kill(mainPanel.transform);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(-1080, 0.25f).From().SetUpdate(true);

		textNickName.text = GameClient.dataUser.nickName;

		string phoneNumber = GameClient.dataUser.phoneNumber;
		string email = GameClient.dataUser.email;

		// Numbers longer than 8 characters get the 4 characters just before the last 4 masked,
		// e.g. "13812345678" → "138****5678". Shorter ones keep 2 characters at each end, e.g.
		// "12345678" → "12****78".
		char[] arrayChar = phoneNumber.ToCharArray();
		if (arrayChar.Length > 8)
		{
			for (int i = 0; i < arrayChar.Length; i++)
			{
				if (i >= arrayChar.Length - 8 && i < arrayChar.Length - 4)
				{
					arrayChar[i] = '*';
				}
			}
		}
		else
		{
			for (int i = 0; i < arrayChar.Length; i++)
			{
				if (i >= 2 && i < arrayChar.Length - 2)
				{
					arrayChar[i] = '*';
				}
			}
		}

		phoneNumber = new string(arrayChar);

		// domain keeps the '@', so the masked name and domain rejoin directly.
		int pos = email.IndexOf('@');
		string domain = email.Substring(pos);
		string name = email.Substring(0, pos);

		arrayChar = name.ToCharArray();
		// Names longer than 6 characters keep 3 leading and 2 trailing characters, e.g.
		// "abcdefghi" → "abc****hi". Shorter names keep 1 at each end, e.g. "abc" → "a*c".
		if (arrayChar.Length > 6)
		{
			for (int i = 0; i < arrayChar.Length; i++)
			{
				if (i >= 3 && i < arrayChar.Length - 2)
				{
					arrayChar[i] = '*';
				}
			}
		}
		else
		{
			for (int i = 0; i < arrayChar.Length; i++)
			{
				if (i >= 1 && i < arrayChar.Length - 1)
				{
					arrayChar[i] = '*';
				}
			}
		}

		email = (new string(arrayChar)) + domain;
		textPhoneNumber.text = phoneNumber;
		textEmail.text = email;
	}

	public override void Hide()
	{
		this.shown = false;

		DOTween.Kill(this);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(1080, 0.25f).SetUpdate(true).OnComplete(() =>
		{
			gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Signs out and reloads "VSFirstLoading", whose login flow the lobby requires before it will
	/// start.
	/// </summary>
	public void OnClickSignOut()
	{
		GameClient.SignOut();
		SceneManager.LoadScene("VSFirstLoading");
	}
}

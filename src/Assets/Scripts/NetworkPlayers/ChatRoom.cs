using UnityEngine;
using UnityEngine.UI;

public class ChatRoom : MonoBehaviour {

	public GameObject ScreenRect;
	public GameObject InfoMessageBlockPrefab;
	public GameObject ChatWindow;
	public Transform ContentMessageList;
	public Text SendText;

	private GameObject[] TextBlocks;
	private int curr_pos_block;
	private int max_message; //Кол-во сообщений, которые можно хранить

	public GameObject ChatButton;
	private Image ChatButtonImage;
	private Text ChatButtonText;
	private bool open_chat;
	private int unread_message;
	private float timer;
	private bool enable_image;
	private float timer_scroll;
	private bool scroll_time;

	void Start () {
		max_message = 30;
		// Keeps the last 30 message objects; the oldest is destroyed when its slot comes round
		// again.
		TextBlocks = new GameObject[max_message];

		if (PlayerPrefs.HasKey ("multiplayer")) {
			ChatButton.SetActive (true);
		} else {
			ChatButton.SetActive (false);
			// Outside multiplayer the button is hidden and this component removed; Destroy is
			// deferred, so the lookups below still run.
			Destroy (GetComponent<ChatRoom> ());
		}

		ChatButtonImage = ChatButton.GetComponent<Image> ();
		ChatButtonText = ChatButton.transform.Find("Text").GetComponent<Text>();
	}

	//Открываем/закрываем чат
	public void OpenChat(){
		open_chat = !open_chat;
		ChatWindow.SetActive (open_chat);
		ScreenRect.GetComponent<ScrollRect> ().verticalNormalizedPosition = 0f;
		unread_message = 0;
		ChatButton.transform.Find ("Text").GetComponent<Text> ().text = "" + unread_message;
	}

	//Отправляем сообщение
	public void SendMessageChat(){
		if (SendText.text.Length >= 2) {
			string[] message_words = {"хуй", "пидор", "пидар", "ганд", "пизд", "влагал", "хер", "сука", "чмо", "гнид", "хуе", "мамка", "трах", "пидр", "член", "долбаеб", "ниху", "анал", "овц", "абас", "hui", "pid", "chmo", "hue", "ovce", "chlen", "mamka", "mamca"};
			string nonmessage = SendText.transform.parent.GetComponent<InputField> ().text;
			string pr = "***";
			for (int v = 0; v < message_words.Length; v++) {
				// Each listed fragment becomes "***" regardless of case, even inside longer words.
				nonmessage = nonmessage.Replace (message_words [v], pr, System.StringComparison.OrdinalIgnoreCase);
			}
			PhotonView photonView = PhotonView.Get (this);
			// All includes the sender, so every client, the sender too, shows the message through
			// ChatMessage.
			photonView.RPC ("ChatMessage", PhotonTargets.All, "" + PhotonNetwork.player.name, ""+nonmessage);
			SendText.transform.parent.GetComponent<InputField> ().text = "";
			ScreenRect.GetComponent<ScrollRect> ().verticalNormalizedPosition = 0f;
			Achievements.Unlock ("ACHIEVEMENT_ID_CHAT_MESSAGE");
		} else {
			if(Settings.log){
				Debug.Log("Длинна сообщения должна превышать 2 символа");
			}
			AndroidMessage.Create (""+Lang.mess["attention"], ""+Lang.mess["message_lenght_2"]);
		}
	}

	//Сообщение от имени игрока
	[PunRPC]
	void ChatMessage(string nick, string text){
		// The badge count stops at 30.
		if (unread_message < 30) {
			unread_message++;
		}
		ChatButtonText.text = "" + unread_message;

		GameObject bufer_object = Instantiate (InfoMessageBlockPrefab);
		bufer_object.GetComponent<RectTransform> ().SetParent (ContentMessageList);
		bufer_object.GetComponent<RectTransform> ().localScale = new Vector3(1f, 1f, 1f);
		bufer_object.GetComponent<InfoMessage> ().message.text = "" + nick +":\n" + text;

		if (open_chat) {
			scroll_time = true;
		}

		// The slot advances before storing, so the first message lands in slot 1 and slot 0 is
		// used only after wrapping.
		curr_pos_block++;
		if (curr_pos_block >= max_message) {
			curr_pos_block = 0;
		}
		if (TextBlocks [curr_pos_block] != null) {
			Destroy (TextBlocks [curr_pos_block]);
		}
		TextBlocks [curr_pos_block] = bufer_object;
	}

	void Update () {

		if (scroll_time) {
			timer_scroll += Time.deltaTime;
			if (timer_scroll >= 0.25f) {
				timer_scroll = 0f;
				scroll_time = false;
				ScreenRect.GetComponent<ScrollRect> ().verticalNormalizedPosition = 0f;
			}
		}

		// Unread messages make the button blink, toggling every 0.5 s while the chat is closed;
		// with none unread it is shown again.
		if (unread_message > 0) {
			if (!open_chat) {
				timer += Time.deltaTime;
				if (timer >= 0.5f) {
					timer = 0f;
					enable_image = (!enable_image);
					ChatButtonImage.enabled = enable_image;
				}
			}
		} else {
			if (!enable_image) {
				enable_image = (!enable_image);
				ChatButtonImage.enabled = enable_image;
			}
		}
	}
}

using UnityEngine;

//Покупки за деньги (на MAIN в гараже): товар "<lang_name>" - машина, "_tuning" - весь тюнинг кузова,
//"_wheels" - все колёса, "_track" - гусеницы, "_beep" - все гудки
public class Donate : MonoBehaviour
{
	public static bool end_operation = true; //false, пока идёт покупка

	public void Buy(string product)
	{
		end_operation = false;
		Billing.Purchase(product, Answer);
	}

	void Answer(string product, bool paid)
	{
		if (paid)
		{
			if (Give(product)) AndroidMessage.Create("" + Lang.mess["message_to_pay_title"], "" + Lang.mess["message_to_pay_text"]);
			else AndroidMessage.Create("" + Lang.mess["message_to_pay_activated_title"], "" + Lang.mess["message_to_pay_activated_text"]);
		}
		end_operation = true;
	}

	//Выдать купленное (ключи, которые читает гараж); false - уже было
	bool Give(string product)
	{
		string name = product;
		string part = string.Empty;
		if (product.IndexOf('_') >= 0)
		{
			name = product.Substring(0, product.IndexOf('_'));
			part = product.Substring(product.IndexOf('_'));
		}

		JSONObject jsonCars = new JSONObject(PlayerPrefs.GetString("Cars"), -2, false, false);
		int id = -1;
		for (int i = 0; i < jsonCars["cars"].list.Count; i++)
		{
			if (jsonCars["cars"]["" + i]["lang_name"].ToString().Replace("\"", string.Empty) == name) id = i;
		}
		if (id == -1) return false;

		switch (part)
		{
		case "":
			//машина: в CarsPay и в Cars (гараж после покупки перечитывает только Cars)
			JSONObject jsonCarsPay = new JSONObject(PlayerPrefs.GetString("CarsPay"), -2, false, false);
			if (jsonCarsPay["cars"]["" + id]["buy"].ToString().Replace("\"", string.Empty) == "true") return false;
			jsonCarsPay["cars"]["" + id].SetField("buy", "true");
			jsonCars["cars"]["" + id].SetField("buy", "true");
			PlayerPrefs.SetString("CarsPay", jsonCarsPay.Print(false));
			PlayerPrefs.SetString("Cars", jsonCars.Print(false));
			return true;
		case "_tuning":
			return SetBuy("ls_bodybuy", id, 1, "5");
		case "_wheels":
			return SetBuy("ls_whsbuy", id * 20, 19, "1");
		case "_track":
			return SetBuy("ls_whsbuy", id * 20 + 19, 1, "1");
		case "_beep":
			return SetBuy("ls_beepbuy", id * 20, 20, "1");
		}
		return false;
	}

	//Отметить count частей с from купленными в строке гаража (ls_*); false - уже были
	bool SetBuy(string key, int from, int count, string mark)
	{
		string buy = PlayerPrefs.GetString(key);
		string part = string.Empty;
		for (int i = 0; i < count; i++) part += mark;
		if (buy.Substring(from, count) == part) return false;
		PlayerPrefs.SetString(key, buy.Substring(0, from) + part + buy.Substring(from + count));
		return true;
	}
}

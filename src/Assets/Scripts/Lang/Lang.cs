/*
 * Builds one shared table of interface strings for one of three languages and keeps the chosen
 * language index in player preferences. SelectLang first makes sure the "Lang" preference exists,
 * deriving it from the device's system language on first run. It then empties the static mess
 * table and fills it with the key/value pairs of the case that matches the stored index. Awake
 * calls SelectLang whenever a component of this type wakes, so the table is filled as soon as a
 * scene containing one loads. Other code can call SelectLang again after writing a new index to
 * swap every string at once. Readers look text up in mess by key, and the same key returns the
 * phrase in whichever language last filled the table.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// A Unity component whose behaviour is limited to rebuilding the static table when it wakes.
/// Because the table and SelectLang are static, every instance shares one table, and the data stays
/// available after the scene that created it is unloaded.
/// </summary>
public class Lang : MonoBehaviour 
{
   
    /// <summary>
    /// One table for the whole application, created once by this initializer and afterwards only
    /// cleared and refilled in place, never replaced. Any code holding a reference to this
    /// Hashtable therefore sees the new language's strings after each SelectLang call. Values are
    /// stored as object, so readers cast them to string. Indexing a Hashtable with a key it does
    /// not contain returns null rather than throwing, so a misspelled or missing key shows up as
    /// null text, not as an exception.
    /// </summary>
    public static Hashtable mess = new Hashtable();

	/// <summary>
	/// Unity calls Awake once per component instance when it is loaded, before any Start. Placing a
	/// Lang component in a scene is what triggers the first fill. If several instances wake, each
	/// one rebuilds the table, and the result is the same each time because SelectLang clears it
	/// first.
	/// </summary>
	private void Awake()
	{
		SelectLang();
	}
	
	
	/// <summary>
	/// Public and static so it can be called without a component, for example by a settings screen
	/// right after it stores a new "Lang" value. It works in two phases: ensure a language index
	/// exists in preferences, then rebuild mess from that index. The second phase always runs, so
	/// calling it with an unchanged preference simply rebuilds the same table.
	/// </summary>
	public static void SelectLang()
	{
		// The default is derived only when the key is missing, which in practice means the first
		// run. Once "Lang" exists, the device language is never consulted again, so a stored
		// choice survives restarts and later changes to the system language.
		if(!PlayerPrefs.HasKey("Lang"))
		{
			// Application.systemLanguage is the SystemLanguage enum, and ToString yields the
			// member name, such as "Russian". The case labels must match those names exactly and
			// with the same capitalisation. Example: a device set to Ukrainian yields "Ukrainian",
			// which stores index 2.
			switch(Application.systemLanguage.ToString())
			{
				case "Russian":
					// The stored index selects the table below: 0 fills the Russian entries, 1 the
					// English entries and 2 the Ukrainian entries. These numbers must stay in step
					// with the case labels of the second switch.
					PlayerPrefs.SetInt("Lang",0);
					break;

				case "English":
					PlayerPrefs.SetInt("Lang",1);
					break;

				case "Ukrainian":
					PlayerPrefs.SetInt("Lang",2);
					break;
					
				// Any other system language, for example "German" or "Unknown", falls back to
				// index 1, the English table. Adding a language therefore needs a new label here
				// as well as a new case below.
				default:
					PlayerPrefs.SetInt("Lang",1);
					break;
			}
		}
		// Clearing first matters because Hashtable.Add throws ArgumentException when a key is
		// already present. Without this line, a second call, whether from a language switch or a
		// second Lang component waking, would fail on the very first Add. Clearing also drops any
		// key that exists only in the previous language.
		mess.Clear();
		// Reads the index that the block above has just ensured exists. A value other than 0, 1 or
		// 2, such as 3 written by other code, matches no case because this switch has no default.
		// In that case mess stays empty and every lookup returns null.
		switch(PlayerPrefs.GetInt("Lang"))
		{
			// Russian table. Within one case each key may be added only once, since a repeated key
			// would make Add throw partway through and leave the table half filled. The order of
			// the Adds has no effect on lookups.
			case 0:
			// "lang" holds the full language name and "lang." a short form. The trailing dot is
			// part of that second key, so a lookup without the dot returns the full name instead.
			mess.Add("lang","Русский");
			mess.Add("lang.","Русс.");
			mess.Add("language","Язык");
			mess.Add("error","Ошибка");
			// The title value is the same literal in every case, so it reads identically whichever
			// language is active.
			mess.Add("game_name","Dirt On Tires");
			
			// The map keys carry a numeric index, so a key can be formed from a map number. For
			// example, "map" + 2 + "_name" gives "map2_name". A number with no entry, such as 4,
			// gives null.
			mess.Add("map0_name","Сибирская тайга");
			mess.Add("map1_name","Карьер");
			mess.Add("map2_name","Ледовый перевал");
			mess.Add("map3_name","Закрытая зона");
			
			// Vehicle labels are keyed by short ids and hold model designations, written here in
			// Cyrillic letters. The "tiger" value ends with a space, and the space is returned as
			// part of the string.
			mess.Add("niva","ВАЗ 2121");
			mess.Add("uaz469","УАЗ 469");
			mess.Add("uaz452d","УАЗ 452Д");
			mess.Add("gaz66","ГАЗ 66");
			mess.Add("zil","ЗИЛ 157");
			mess.Add("zil130","ЗИЛ 130");
			mess.Add("kamaz","КамАЗ 5320");
			mess.Add("tiger","ГАЗ 2330 ");
			mess.Add("paz","ПАЗ 4234");
			mess.Add("ural","УРАЛ 4320");
			mess.Add("maz509","МАЗ 509");
			mess.Add("kamaz6520","КамАЗ 6520");
			mess.Add("zil4545","ЗИЛ 4545");
			mess.Add("tatra813","ТАТРА 813");
			mess.Add("dt75","ДТ 75");
			mess.Add("kraz255","КрАЗ 255");
			mess.Add("mtz80","МТЗ 80");
			mess.Add("zis5","ЗИС 5");
			// The entries from here on are purchase and package texts. "car2" is a single noun
			// that callers place next to other text, not a full sentence.
			mess.Add("none_money","Недостаточно монет для покупки.");
			mess.Add("full_package","Полный пакет");
			mess.Add("this_package_activated","Этот пакет вам активирует:");
			mess.Add("car2","машину");
			mess.Add("all_tuning","Весь внешний тюнинг");
			mess.Add("all_wheels","Все открытые колеса");
			mess.Add("all_engine","Максимум прокаченный движок");
			mess.Add("all_ropes","Максимум прокаченная лебедка");
			mess.Add("all_height","Максимум прокаченная высота");
			mess.Add("information","Информация");
			mess.Add("this_option_none_ads","Это опция отключит всю рекламу у нас в игре");
			// Each \n escape becomes a line break. This value therefore displays as an opening
			// sentence followed by four lines, each starting with a dash and a space.
			mess.Add("this_option_premium_7day","Эта опция активирует премиум-аккаунт в игре\n - Скидка на все автомашины 20% \n - Расход топлива уменьшается в два раза \n - Длина лебедки больше на 5 метров \n - Доступ к приватной комнате для игры с друзьями");
			mess.Add("7day_free","7 дней бесплатно!");
			mess.Add("error1_no_internet","У вас отсутствует интернет");
			mess.Add("error2_no_internet_newsblock","Ошибка соединения, у вас отсутствует интернет.");
			mess.Add("error1_no_internet_text","При выключенном интернете, ваши достижения не будут сохраняться, а так же станут недоступны некоторые функции.");
			mess.Add("message_to_pay_title","Спасибо за поддержку!");
			mess.Add("message_to_pay_text","Делая покупки, вы помогаете нам развиваться!");
			mess.Add("message_to_pay_replace_title","Спасибо, еще раз!");
			mess.Add("message_to_pay_replace_text","Мы повторно активировали вам этот продукт");
			mess.Add("message_to_pay_activated_title","Спасибо за покупку!");
			mess.Add("message_to_pay_activated_text","Вы уже активировали этот продукт!");
			// Main-menu, update-prompt and version labels follow. Each is a plain phrase with no
			// placeholders, so any number or version shown beside one is joined on by the caller.
			mess.Add("i_understand","Я понимаю");
			mess.Add("shop","Магазин");
			mess.Add("play","Играть");
			mess.Add("garage","Гараж");
			mess.Add("update","Обновить");
			mess.Add("back","Назад");
			mess.Add("start","Старт");
			mess.Add("difficulty","Сложность");
			mess.Add("list_update","Список обновлений");
			mess.Add("version","Версия");
			mess.Add("critical_update","Критичное обновление");
			mess.Add("critical_update_text","Мы настоятельно рекомендуем вам обновить вашу игру т.к. текущее обновление является крайне не стабильным");
			mess.Add("title_update","Ура, Обновление");
			mess.Add("context_update","На ваше устройство вышла новая версия игры");
			mess.Add("download_update","Скачать обновление");
			mess.Add("refuse","Отказаться");
			mess.Add("ver_actual","Версия актуальна");
			// Settings labels. "on" and "off" hold the verb for switching something on or off,
			// while "on2" and "off2" hold the word for the resulting state. Both pairs exist so a
			// button and a status label can differ.
			mess.Add("general","Общие");
			mess.Add("game","Игра");
			mess.Add("graphics","Графика");
			mess.Add("volume_in_game","Звук в игре");
			mess.Add("vibrate_in_game","Вибрация в игре");
			mess.Add("language_in_game","Язык в игре");
			mess.Add("options_in_game","Параметры настроек");
			mess.Add("on","Включить");
			mess.Add("off","Выключить");
			mess.Add("on2","Включен");
			mess.Add("off2","Выключен");
			// There are two separate quality scales: "low", "medium" and "high" with three steps,
			// and "high_2", "normally", "medium_2" and "low_2" with four steps. Keep both when
			// editing, because they are distinct keys.
			mess.Add("low","Низкие");
			mess.Add("medium","Средние");
			mess.Add("high","Высокие");
			mess.Add("headlight","Свет от фар");
			mess.Add("count_grass","Кол-во растительности");
			mess.Add("count_animals","Кол-во животных");
			mess.Add("count_fps","Выбор FPS");
			mess.Add("quality_texture","Качество текстур");
			mess.Add("definition","Четкость видео");
			mess.Add("high_2","Качественно");
			mess.Add("normally","Нормально");
			mess.Add("medium_2","Средне");
			mess.Add("low_2","Низко");
			mess.Add("specpredl","Спецпредложения");
			mess.Add("other","Прочее");
			mess.Add("pack","Наборы");
			mess.Add("guest","Гость");
			// Weather and time-of-day option labels. The "_title" keys hold the headings for each
			// group of options.
			mess.Add("snow","Снег");
			mess.Add("rain","Дождь");
			mess.Add("sun","Солнечно");
			mess.Add("weather_title","Погодные условия");
			mess.Add("time_title","Время суток");
			mess.Add("morning","Утро");
			mess.Add("day","День");
			mess.Add("evening","Вечер");
			mess.Add("auto","Авто");
			mess.Add("downfall","Осадки");
			// The \n in these shop tile titles splits each title across two lines.
			mess.Add("none_ads_title","Отключение\nрекламы");
			mess.Add("premium_7day_title","Премиум\nаккаунт");
			mess.Add("buy","Купить");
			mess.Add("attention","Внимание");
			mess.Add("reselect_car","Данный автомобиль уже выбран у вас");
			mess.Add("closed","Закрыто");
			mess.Add("pleasetouchscreen","Нажмите на экран чтобы продолжить");
			mess.Add("title_progress","Идёт загрузка игры");
			mess.Add("activate","Активировать");
			mess.Add("activation","Активация");
			// Bonus-code window texts. "inputfield_bonus_code" is placeholder text for an input
			// box, and the warning keys describe the reused-code and unknown-code outcomes.
			mess.Add("inputfield_bonus_code","Введите код сюда...");
			mess.Add("title_bonus_code","Активация Бонус-Кода");
			mess.Add("description_bonus_window","С помощью данного окна можно активировать различные бонусы. Бонус-Код выдается за участие в различных конкурсах которые мы проводим в нашей группе ВКонтакте.");
			mess.Add("warning_rewrite_code","Данный код уже был использован");
			mess.Add("warning_none_db_code","Данного кода не существует");
			mess.Add("unknown_error","Неопознанная ошибка (Обратитесь к разработчику).");
			mess.Add("you_will_be_credited","Вам начислено");
			mess.Add("money","Монет");
			mess.Add("you_activate_the_machine","Вам активирована машина");
			mess.Add("error_4","Ошибка №4 (Обратитесь к разработчику).");
			mess.Add("loading_please_wait","Идёт загрузка, пожалуйста подождите");
			// Cargo and winch messages. The three "_transaction_error" keys differ only by cargo
			// type, and "not_available" near the end of the case gives a cargo-neutral version of
			// the same message.
			mess.Add("take_a_load","Взять груз");
			mess.Add("fuel_transaction_error","Ваш тип кузова не позволяет перевозить бочки с топливом");
			mess.Add("lesopoval_transaction_error","Ваш тип кузова не позволяет перевозить лес");
			mess.Add("icebox_transaction_error","Ваш тип кузова не позволяет перевозить лёд");
			mess.Add("none_lenght","Не хватает длины лебедки");
			mess.Add("none_lenght2","Лебедка оборвалась из за недостаточной длинны");
			mess.Add("error_5_rope","Данный автомобиль без лебедки.");
			mess.Add("credited_with","Начислено");
			mess.Add("monet","монет");
			mess.Add("continue","Продолжить");
			mess.Add("change_control","Управление в игре");
			// Control schemes are numbered like the maps: index 0, 1 or 2 forms "control0",
			// "control1" or "control2", and any other index gives null.
			mess.Add("control0","Стрелки");
			mess.Add("control1","Руль");
			mess.Add("control2","Акселерометр");
			mess.Add("exit_main_menu","Выход в меню");
			mess.Add("exitgame","Выход из игры");
			// Multiplayer lobby texts. The escaped \" in "attention_connect" places literal double
			// quotes around the button name in the displayed text.
			mess.Add("in_network","По сети");
			mess.Add("random_game","Случайная игра");
			mess.Add("friends_game","Игра с друзьями");
			mess.Add("random_description","Случайная игра - игра в который вы сможете поиграть с совершенно случайными игроками.");
			mess.Add("friends_description","Активация приватного сервера - отключит возможность подключения сторонних игроков, а так же позволит играть только с друзьями.");
			mess.Add("attention_connect","Внимание! кнопка \"Приватный сервер\" доступна только при активации премиум аккаунта.");
			mess.Add("create","Создать сервер");
			mess.Add("connect","Присоединиться к игре");
			mess.Add("name_server","Название сервера...");
			mess.Add("private_server","Приватный сервер");
			mess.Add("name_server_title","Название сервера:");
			mess.Add("connecting_to","Соединение с");
			mess.Add("not_connected","Нет подключения");
			mess.Add("connection_failed","Ошибка подключения");
			mess.Add("error_select_none","Пожалуйста выберите хотябы один автомобиль");
			// These keys use PascalCase, unlike the rest of the table. Hashtable compares string
			// keys case-sensitively, so a lookup must use exactly this spelling.
			mess.Add("ConnectingToNameServer","Подключение к серверу");
			mess.Add("PeerCreated","Ошибка подключения");
			mess.Add("Authenticating","Синхронизация");
			mess.Add("ConnectingToMasterserver","Подключение к комнатам");
			mess.Add("ConnectedToMaster","Готов к работе");
			
			mess.Add("multiplayer_title","Мультиплеер");
			mess.Add("OnDisconnectedFromPhoton","Вы были отключены из сети");
			// The player-left and player-joined entries are single words or short verb phrases,
			// not sentences. Any full line about a player is assembled by the caller.
			mess.Add("OnPhotonPlayerDisconnected1","Игрок");
			mess.Add("OnPhotonPlayerDisconnected2","отключился");
			mess.Add("OnPhotonPlayerConnected1","подключился");
			mess.Add("ConnectingToGameserver","Подключение к игровому серверу");
			mess.Add("Joining","Вход");
			mess.Add("Joined","Вы подключены");
			
			mess.Add("server_name_not_found","Сервер с данным названием не найден");
			mess.Add("server_name_found","Сервер с данным названием уже существует");
			mess.Add("count_on_map_players","На этой карте игроков");
			mess.Add("count_on_map_servers","Серверов");
			
			// Refuelling messages. "fueltank_full" refers to the vehicle's own tank and
			// "fuelbank_full" to a carried tank, so both keys are needed.
			mess.Add("fueltank_error1","Эта заправка занята");
			mess.Add("fueltank_progress","Идет заправка топлива");
			mess.Add("fueltank_full","Ваш бак заправлен на максимум");
			mess.Add("fuelbank_full","Ваша цистерна заправлена на максимум");
			
			mess.Add("select_tree","Выберите ближайшее дерево");
			mess.Add("none_fuel_car","У вас закончился бензин");
			
			mess.Add("option_none_ver","В данной версии игры эта опция недоступна");
			
			// Keys prefixed "ls_" group the garage button and choice labels. "ls_buy" is a
			// separate key from "buy" and can hold different text.
			mess.Add("ls_upgrade","Улучшить");
			mess.Add("ls_max","Максимально");
			mess.Add("ls_set","Выбрать");
			mess.Add("ls_be_set","Выбрано");
			mess.Add("ls_buy","Купить");
			mess.Add("ls_tuning","Тюнинг");
			mess.Add("ls_testdrive","Тест-драйв");
			mess.Add("ls_change","Изменить");
			mess.Add("ls_non_change","Без изменений");
			mess.Add("ls_beep","Этот гудок");
			mess.Add("ls_allbeep","Все гудки");
			mess.Add("ls_wheel","Эти колеса");
			mess.Add("ls_body","Этот тюнинг");
			mess.Add("ls_allwheel","Все колеса");
			mess.Add("ls_allbody","Весь тюнинг");
			mess.Add("ls_cost","За монеты");
			mess.Add("ls_donate","За деньги");
			
			// A long help sentence for the map. It has no \n, so any line wrapping depends on the
			// text component that displays it.
			mess.Add("help_window_map","Нажми на кнопку паузы, именно там находится мини-карта на которой расположены точки с различными грузами");
			mess.Add("restart","Рестарт карты");
			
			// Round-result labels. "coin" here and "money" and "monet" earlier are three separate
			// keys, each with its own capitalisation and form.
			mess.Add("earned","Заработано за раунд");
			mess.Add("coin","Монет");
			
			mess.Add("ping","Пинг");
			mess.Add("count_players","Игроков на сервере");
			mess.Add("server","Сервер");
			mess.Add("close","Закрыть");
			
			// The limits of 3 and 18 appear only as text in this message. Nothing in this class
			// checks a nickname, so changing a limit also means editing this string in each case.
			mess.Add("nick_lenght","Длина ника должна быть не меньше 3 и не больше 18 символов");
			mess.Add("changes_name","Смена ника");
			mess.Add("use_google_nick","Использовать ник с Google");
			mess.Add("save","Сохранить");
			mess.Add("not_access_mp","У вас старая версия игры, доступ в мультиплеер запрещен (Обновите игру на Google Play)");
			mess.Add("dissconect_server","Вы были отключены от сервера");
			mess.Add("cause_low_internet","Причина: Возможно у вас очень слабый интернет. ");
			// The contact line in this message is repeated in the save and load messages further
			// down. Changing it means editing every one of those entries in all three cases.
			mess.Add("descript_cause_low_internet","Если ваш пинг в игре составляет < 400, и у вас происходят переодические отключения, пожалуйста напишите в нашу тех поддержку: feedback@studio.example");
			mess.Add("reconnect","Переподключиться");
			mess.Add("server_is_full","Сервер переполнен");
			mess.Add("load_map_mp","Загрузка сетевой карты ...");
			mess.Add("full_server","Сервера переполнены");
			mess.Add("message_lenght_2","Длина сообщения должна превышать 2 символа!");
			mess.Add("send","Отправить");
			mess.Add("your_message","Ваше сообщение...");
			mess.Add("connect_player","Подключение к миру...");
			mess.Add("ls_set_color","Покрасить");
			
			// Save and load texts. "save_data_answer" is phrased as a yes/no question for a prompt
			// dialog.
			mess.Add("none_access_map","Чтобы открыть эту карту вы должны иметь два открытых автомобиля");
			mess.Add("saves","Сохранение");
			mess.Add("load","Загрузить");
			mess.Add("descript_load_data","Здесь вы можете сохранить весь ваш прогресс чтобы не потерять его.\n\nПо вопросам пишите в нашу тех. поддержку: feedback@studio.example или в группе ВК.");
			mess.Add("last_saved","Последнее сохранение");
			mess.Add("error_send_save_data","Ошибка сохранения.\nОбратитесь в тех.подержку: feedback@studio.example");
			mess.Add("error_send_load_data","Ошибка загрузки.\nОбратитесь в тех.подержку: feedback@studio.example");
			mess.Add("no_save","У вас нету сохранений");
			mess.Add("load_complete","Сохранение успешно активировано");
			mess.Add("save_complete_data","Ваши данные надежно сохранены");
			mess.Add("absent","Отсутствует");
			mess.Add("save_data_answer","Не хотите ли вы сохранить ваш игровые данные?");
			mess.Add("dont_press_fast","Не нажимайте слишком часто!");
			
			// Sign-in warning title and body, the same shape as the offline warning pair earlier.
			mess.Add("error3_no_account_title","Вы не вошли в аккаунт Play Игры");
			mess.Add("error3_no_account_text","Без авторизации, ваши достижения не будут сохраняться, а так же станут недоступны некоторые функции.");
			
			mess.Add("get_bonus_title","Вам активировано");
			mess.Add("trailer","Прицеп");
			
			mess.Add("curr_ver","Текущая версия игры");
			
			// Six screenshot remarks numbered 0 to 5, so an index from 0 through 5 forms a valid
			// key. An index of 6 or higher yields null.
			mess.Add("rnd_scr_0","Поделись скриншотом со своими друзьями!");
			mess.Add("rnd_scr_1","Классный скриншот!");
			mess.Add("rnd_scr_2","Мы ждем ваших скриншотов у нас в группе ВКонтакте");
			mess.Add("rnd_scr_3","Мне не понравился скриншот, попробуй сделать еще!");
			mess.Add("rnd_scr_4","Мне очень понравился твой скриншот");
			mess.Add("rnd_scr_5","Твой скриншот самый лучший!");
			
			// The share title and body. The body puts a line break before its second line, which
			// holds the download location.
			mess.Add("title_share","Dirt On Tires");
			mess.Add("text_share","Я играю в Dirt On Tires\nСкачать можно здесь: http://studio.example/download");
			
			mess.Add("for_screenshot","Для скриншота");
			
			// Camera-view labels. Several keys are transliterations, and lookups must use them
			// exactly as written.
			mess.Add("up_blizko","Сверху близко");
			mess.Add("up_daleko","Сверху далеко");
			mess.Add("cabina_center","С кабины по центру");
			mess.Add("1st_face","От первого лица");
			mess.Add("wheel_cam","От колеса");
			mess.Add("sboky","Сбоку");
			mess.Add("show_cabina","Обзор на кабину");
			mess.Add("free_cam","Свободная камера");
			
			// Reward dialog texts. "get_award_ads_text" ends before the amount, which the caller
			// appends.
			mess.Add("get_award_ads_title","Спасибо за помощь!");
			mess.Add("get_award_ads_text","Вы получили");
			mess.Add("get_prize","Забрать");
			
			mess.Add("bonus_title","Ежедневный бонус");
			
			// The last Russian entry; later keys in the other cases should mirror the full set
			// above so no lookup returns null in another language.
			mess.Add("not_available","Данный тип кузова не позволяет перевозить этот груз");
			
			// C# does not allow one case to fall through into the next, so each language case ends
			// with a break.
			break;
			
			// ____________________ ENGLISH ____________________
			
			case 1:
			// English table, using the same key names as the Russian case above. Example: "shop"
			// now returns the English label instead of the Russian one.
			mess.Add("lang","English");
			mess.Add("lang.","Eng.");
			mess.Add("language","Language");
			mess.Add("error","Error");
			mess.Add("game_name","Dirt On Tires");
			
			mess.Add("map0_name","Siberian taiga");
			mess.Add("map1_name","Quarry");
			mess.Add("map2_name","Ice pass");
			mess.Add("map3_name","Closed zone");
			
			// Vehicle labels here use Latin letters. The "tiger" value again ends with a space.
			mess.Add("niva","VAZ 2121");
			mess.Add("uaz469","UAZ 469");
			mess.Add("uaz452d","UAZ 452D");
			mess.Add("gaz66","GAZ 66");
			mess.Add("zil","ZIL 157");
			mess.Add("zil130","ZIL 130");
			mess.Add("kamaz","KamAZ 5320");
			mess.Add("tiger","GAZ 2330 ");
			mess.Add("paz","PAZ 4234");
			mess.Add("ural","URAL 4320");
			mess.Add("maz509","MAZ 509");
			mess.Add("kamaz6520","KamAZ 6520");
			mess.Add("zil4545","ZIL 4545");
			mess.Add("tatra813","TATRA 813");
			mess.Add("dt75","DT 75");
			mess.Add("kraz255","KrAZ 255");
			mess.Add("mtz80","MTZ 80");
			mess.Add("zis5","ZIS 5");
			mess.Add("none_money","Not enough coins to buy.");
			mess.Add("full_package","Full package");
			mess.Add("this_package_activated","This package activates:");
			mess.Add("car2","car");
			mess.Add("all_tuning","All body tuning");
			mess.Add("all_wheels","All unlocked wheels");
			mess.Add("all_engine","Fully upgraded engine");
			mess.Add("all_ropes","Fully upgraded winch");
			mess.Add("all_height","Maximum height");
			mess.Add("information","Information");
			mess.Add("this_option_none_ads","This option will remove all ads from the game");
			// The same four-item layout as the Russian premium text: a first line, then one line
			// per benefit, separated by \n.
			mess.Add("this_option_premium_7day","This option activates premium status\n - Car prices decrease: 20% off \n - Fuel consumprion decrease: 50% \n - Winch length increase: 5 meters \n - Grants access to private games with friends");
			mess.Add("7day_free","Free 7 days!");
			mess.Add("error1_no_internet","No Internet connection");
			mess.Add("error2_no_internet_newsblock","Loading error: no Internet connection.");
			mess.Add("error1_no_internet_text","Your achievements will not be recorded without Internet connection. Some features will become unavailable.");
			mess.Add("message_to_pay_title","Thank you for your support!");
			mess.Add("message_to_pay_text","While making purchases, you help us develop our games.");
			mess.Add("message_to_pay_replace_title","Thanks again!");
			mess.Add("message_to_pay_replace_text","We reactivated your product.");
			mess.Add("message_to_pay_activated_title","Thank you for your purchase!");
			mess.Add("message_to_pay_activated_text","This product is already activated!");
			mess.Add("i_understand","I understand");
			mess.Add("shop","Shop");
			mess.Add("play","Play");
			mess.Add("garage","Garage");
			mess.Add("update","Update");
			mess.Add("back","Back");
			mess.Add("start","Start");
			mess.Add("difficulty","Difficulty");
			mess.Add("list_update","Update list");
			mess.Add("version","Version");
			mess.Add("critical_update","Critical update");
			mess.Add("critical_update_text","We strongly recommend to update the game, as the current version is highly unstable.");
			mess.Add("title_update","New update!");
			mess.Add("context_update","A new version of the game is available for your device.");
			mess.Add("download_update","Download update");
			mess.Add("refuse","Refuse");
			mess.Add("ver_actual","Game is up-to-date");
			mess.Add("general","General");
			mess.Add("game","Game");
			mess.Add("graphics","Graphics");
			mess.Add("volume_in_game","Volume");
			mess.Add("vibrate_in_game","Vibrate");
			mess.Add("language_in_game","Language in game");
			mess.Add("options_in_game","Graphics quality");
			mess.Add("on","On");
			mess.Add("off","Off");
			// In this language the state words and the verbs coincide, so "on2" and "off2" repeat
			// the values of "on" and "off".
			mess.Add("on2","On");
			mess.Add("off2","Off");
			mess.Add("low","Low");
			mess.Add("medium","Medium");
			mess.Add("high","High");
			mess.Add("headlight","Headlights");
			mess.Add("count_grass","Grass amount");
			mess.Add("count_animals","Animals amount");
			mess.Add("count_fps","Choose FPS");
			mess.Add("quality_texture","Texture quality");
			mess.Add("definition","Definition");
			mess.Add("high_2","High");
			mess.Add("normally","Normal");
			mess.Add("medium_2","Medium");
			mess.Add("low_2","Low");
			mess.Add("specpredl","Specials");
			mess.Add("other","Other");
			mess.Add("pack","Packs");
			mess.Add("guest","Guest");
			mess.Add("snow","Snow");
			mess.Add("rain","Rain");
			mess.Add("sun","Sunny");
			mess.Add("weather_title","Weather conditions");
			mess.Add("time_title","Time of the day");
			mess.Add("morning","Morning");
			mess.Add("day","Afternoon");
			mess.Add("evening","Evening");
			mess.Add("auto","Auto");
			mess.Add("downfall","Precipitation");
			// Two-line shop tile titles, broken with \n as in the Russian case.
			mess.Add("none_ads_title","Ads\nremoval");
			mess.Add("premium_7day_title","Premium\naccount");
			mess.Add("buy","Buy");
			mess.Add("attention","Attention");
			mess.Add("reselect_car","This automobile is already selected");
			mess.Add("closed","Closed");
			mess.Add("pleasetouchscreen","Tap the screen to continue");
			mess.Add("title_progress","Loading");
			mess.Add("activate","Activate");
			mess.Add("activation","Activation");
			mess.Add("inputfield_bonus_code","Enter your code here...");
			mess.Add("title_bonus_code","Bonus code activation");
			mess.Add("description_bonus_window","You can activate various bonus content using this window. The bonus codes are given away in our official VKontakte group.");
			mess.Add("warning_rewrite_code","This code was already activated");
			mess.Add("warning_none_db_code","This code does not exist");
			mess.Add("unknown_error","Unknown error (contact the developer).");
			mess.Add("you_will_be_credited","You received");
			mess.Add("money","Coins");
			mess.Add("you_activate_the_machine","A car was unlocked");
			mess.Add("error_4","Error №4 (contact the developer).");
			mess.Add("loading_please_wait","Loading, please wait");
			mess.Add("take_a_load","Get the cargo");
			mess.Add("fuel_transaction_error","Vehicle body type does not support fuel barrels transportation");
			mess.Add("lesopoval_transaction_error","Vehicle body type does not support wood transportation");
			mess.Add("icebox_transaction_error","Vehicle body type does not support ice transportation");
			mess.Add("none_lenght","Not enough winch length");
			mess.Add("none_lenght2","Winch came off due to insufficient length");
			mess.Add("error_5_rope","This car does not have a winch.");
			mess.Add("credited_with","Credited with");
			mess.Add("monet","coins");
			mess.Add("continue","Continue");
			mess.Add("change_control","Controls");
			mess.Add("control0","Arrows");
			mess.Add("control1","Steering wheel");
			mess.Add("control2","Accelerometer");
			mess.Add("exit_main_menu","Quit to menu");
			mess.Add("exitgame","Exit game");
			mess.Add("in_network","Network");
			mess.Add("random_game","Random game");
			mess.Add("friends_game","Private game");
			mess.Add("random_description","Play with random players.");
			mess.Add("friends_description","A game on a private server. Forbids random players from joining, allows you to play with your friends.");
			mess.Add("attention_connect","Note: the \"Private game\" button is only available to premium accounts.");
			mess.Add("create","Create server");
			mess.Add("connect","Connect");
			mess.Add("name_server","Server name...");
			mess.Add("private_server","Private server");
			mess.Add("name_server_title","Server name:");
			mess.Add("connecting_to","Connecting to");
			mess.Add("not_connected","Not connected");
			mess.Add("connection_failed","Connection failed");
			mess.Add("error_select_none","Please select at least one vehicle");
			mess.Add("ConnectingToNameServer","Connecting to server");
			mess.Add("PeerCreated","Connection error");
			mess.Add("Authenticating","Synchronizing");
			mess.Add("ConnectingToMasterserver","Connecting to main server");
			mess.Add("ConnectedToMaster","Ready");
			
			mess.Add("multiplayer_title","Multiplayer");
			mess.Add("OnDisconnectedFromPhoton","You have been disconnected");
			mess.Add("OnPhotonPlayerDisconnected1","Player");
			mess.Add("OnPhotonPlayerDisconnected2","has disconnected");
			mess.Add("OnPhotonPlayerConnected1","has connected");
			mess.Add("ConnectingToGameserver","Connecting to game server");
			mess.Add("Joining","Join");
			mess.Add("Joined","Joined");
			
			mess.Add("server_name_not_found","Server with this name was not found");
			mess.Add("server_name_found","Server with this name already exists");
			mess.Add("count_on_map_players","Players on map");
			mess.Add("count_on_map_servers","Servers");
			
			mess.Add("fueltank_error1","This fueling station is occupied");
			mess.Add("fueltank_progress","Fueling in progress");
			mess.Add("fueltank_full","Your fuel tank is full");
			mess.Add("fuelbank_full","Your fuel tank is full");
			
			mess.Add("select_tree","Select the nearest tree");
			mess.Add("none_fuel_car","You've ran out of gas");
			
			mess.Add("option_none_ver","This option is unavailable in this game version");
			
			mess.Add("ls_upgrade","Upgrade");
			mess.Add("ls_max","Maximum");
			mess.Add("ls_set","Select");
			mess.Add("ls_be_set","Selected");
			// This value is padded with two spaces on each side, and the spaces are part of the
			// returned string, unlike the value of "buy".
			mess.Add("ls_buy","  Buy  ");
			mess.Add("ls_tuning","Tuning");
			mess.Add("ls_testdrive","Test drive");
			mess.Add("ls_change","Change");
			mess.Add("ls_non_change","No changes");
			mess.Add("ls_wheel","These wheels");
			mess.Add("ls_body","This tuning");
			mess.Add("ls_allwheel","All wheels");
			mess.Add("ls_allbody","All tuning");
			mess.Add("ls_cost","Use coins");
			mess.Add("ls_donate","Donate");
			// The beep keys are added after "ls_donate" here rather than before "ls_wheel"; the
			// position has no effect on lookups.
			mess.Add("ls_beep","This beep");
			mess.Add("ls_allbeep","All beep");
			
			mess.Add("help_window_map","Cargo load points are marked on the map. The map can be accessed from the pause menu.");
			mess.Add("restart","Restart");
			
			mess.Add("earned","Earned");
			mess.Add("coin","Coin");
			
			mess.Add("ping","Ping");
			mess.Add("count_players","Players");
			mess.Add("server","Server");
			mess.Add("close","Close");
			
			// Like the Russian version, the numbers in this message are text only.
			mess.Add("nick_lenght","The length of nickname must be more than 3 characters and no less than 18 characters");
			mess.Add("changes_name","Change Nick");
			mess.Add("use_google_nick","Use a nickname to Google");
			mess.Add("save","Save");
			mess.Add("not_access_mp","You have an old version of the game, access to the multiplayer is prohibited (Update game on Google Play)");
			mess.Add("dissconect_server","You have been disconnected from the server");
			mess.Add("cause_low_internet","Cause: you have a very weak internet.");
			mess.Add("descript_cause_low_internet","If your ping in the game is <400, and you come off periodical, please write to our support: feedback@studio.example");
			mess.Add("reconnect","Reconnect");
			mess.Add("server_is_full","The server is full");
			mess.Add("load_map_mp","Load network map ...");
			mess.Add("full_server","Servers are overcrowded");
			mess.Add("message_lenght_2","The message must exceed 2 characters!");
			mess.Add("send","Send");
			mess.Add("your_message","Your message...");
			mess.Add("connect_player","Connect to the world ...");
			mess.Add("ls_set_color","Paint");
			
			mess.Add("none_access_map","To access the card, you should have two open car");
			mess.Add("saves","Saving data");
			mess.Add("load","Load");
			mess.Add("descript_load_data","Here you can keep all your progress to avoid losing it.\n\nFor questions please contact our tech. support: feedback@studio.example or group of VK.");
			mess.Add("last_saved","Last Saved");
			mess.Add("error_send_save_data","Failed to save. \nPlease contact technical support: feedback@studio.example");
			mess.Add("error_send_load_data","Download failed. \n Please contact technical support: feedback@studio.example");
			mess.Add("no_save","You do not have the save");
			mess.Add("load_complete","Saving successfully activated");
			mess.Add("save_complete_data","Your data is securely stored");
			mess.Add("absent","Absent");
			mess.Add("save_data_answer","Not if you want to save your game data?");
			mess.Add("dont_press_fast","Do not press too often!");
			
			mess.Add("error3_no_account_title","You are not signed in Play Games");
			mess.Add("error3_no_account_text","Without authorization, your progress will not be saved, as well as some features are unavailable.");
			
			mess.Add("get_bonus_title","You activated");
			mess.Add("trailer","Trailer");
			
			mess.Add("curr_ver","The current version of the game");
			
			// Screenshot remarks 0 to 5, matching the numbering in the Russian case.
			mess.Add("rnd_scr_0","Share screenshot with your friends!");
			mess.Add("rnd_scr_1","Screenshot Cool!");
			mess.Add("rnd_scr_2","We welcome your screenshots in our group VKontakte");
			mess.Add("rnd_scr_3","I did not like the screenshot, try again!");
			mess.Add("rnd_scr_4","I really liked your screenshot");
			mess.Add("rnd_scr_5","Your screenshot is the best!");
			
			mess.Add("title_share","Dirt On Tires");
			mess.Add("text_share","I play Dirt On Tires \nDownload here: http://studio.example/download");
			
			mess.Add("for_screenshot","Screenshot");
			
			mess.Add("up_blizko","Top near");
			mess.Add("up_daleko","Top far");
			mess.Add("cabina_center","With the cab in the middle");
			mess.Add("1st_face","First Person");
			mess.Add("wheel_cam","From wheels");
			mess.Add("sboky","laterally");
			mess.Add("show_cabina","Overview of the cabin");
			mess.Add("free_cam","Free camera");
			
			mess.Add("get_award_ads_title","Thanks for the help!");
			mess.Add("get_award_ads_text","You received");
			mess.Add("get_prize","Wandered");
			
			mess.Add("bonus_title","Daily bonus");
			
			mess.Add("not_available","This body type does not allow to carry this burden");
			
			// Ends the English case. When SelectLang returns, mess holds only the entries added by
			// the case that ran.
			break;
			
			// ____________________ UKRAINIAN ____________________
			
			case 2:
			// Ukrainian table, with the same keys as the two cases above.
			mess.Add("lang","Український");
			mess.Add("lang.","Укр.");
			mess.Add("language","Мова");
			mess.Add("error","Помилка");
			mess.Add("game_name","Dirt On Tires");
			
			mess.Add("map0_name","Сибірська тайга");
			mess.Add("map1_name","Кар'єр");
			mess.Add("map2_name","Льодовий перевал");
			mess.Add("map3_name","Закрита зона");
			
			// The vehicle labels repeat the Russian values exactly, including the trailing space
			// on "tiger".
			mess.Add("niva","ВАЗ 2121");
			mess.Add("uaz469","УАЗ 469");
			mess.Add("uaz452d","УАЗ 452Д");
			mess.Add("gaz66","ГАЗ 66");
			mess.Add("zil","ЗИЛ 157");
			mess.Add("zil130","ЗИЛ 130");
			mess.Add("kamaz","КамАЗ 5320");
			mess.Add("tiger","ГАЗ 2330 ");
			mess.Add("paz","ПАЗ 4234");
			mess.Add("ural","УРАЛ 4320");
			mess.Add("maz509","МАЗ 509");
			mess.Add("kamaz6520","КамАЗ 6520");
			mess.Add("zil4545","ЗИЛ 4545");
			mess.Add("tatra813","ТАТРА 813");
			mess.Add("dt75","ДТ 75");
			mess.Add("kraz255","КрАЗ 255");
			mess.Add("mtz80","МТЗ 80");
			mess.Add("zis5","ЗИС 5");
			mess.Add("none_money","Недостатньо монет для покупки.");
			mess.Add("full_package","Повний пакет");
			mess.Add("this_package_activated","Цей пакет вам активує:");
			mess.Add("car2","машину");
			mess.Add("all_tuning","Весь зовнішній тюнінг");
			mess.Add("all_wheels","Всі відкриті колеса");
			mess.Add("all_engine","Максимум прокачані движок");
			mess.Add("all_ropes","Максимум прокачані лебідка");
			mess.Add("all_height","Максимум прокаченная висота");
			mess.Add("information","інформація");
			mess.Add("this_option_none_ads","Це опція відключити всю рекламу у нас в грі");
			mess.Add("this_option_premium_7day","Ця опція активує преміум-аккаунт в грі\n - Знижка на всі автомашини 20% \n - Витрата палива зменшиться у два рази \n - Довжина лебідки більше на 5 метрів \n - Доступ до приватній кімнаті для гри з друзями");
			mess.Add("7day_free","7 днів безкоштовно!");
			mess.Add("error1_no_internet","У вас відсутній інтернет");
			mess.Add("error2_no_internet_newsblock","Помилка з'єднання, у вас відсутній інтернет.");
			mess.Add("error1_no_internet_text","При вимкненому інтернеті, ваші здобутки не будуть зберігатися, а так само стануть недоступні деякі функції.");
			mess.Add("message_to_pay_title","Спасибі за підтримку!");
			mess.Add("message_to_pay_text","Роблячи покупки, ви допомагаєте нам розвиватися!");
			mess.Add("message_to_pay_replace_title","Спасибі, ще раз!");
			mess.Add("message_to_pay_replace_text","Ми повторно активували вам цей продукт");
			mess.Add("message_to_pay_activated_title","Дякуємо за покупку!");
			mess.Add("message_to_pay_activated_text","Ви вже активували цей продукт!");
			mess.Add("i_understand","Я розумію");
			mess.Add("shop","Магазин");
			mess.Add("play","Грати");
			mess.Add("garage","Гараж");
			mess.Add("update","Оновити");
			mess.Add("back","Назад");
			mess.Add("start","Старт");
			mess.Add("difficulty","Складність");
			mess.Add("list_update","Список оновлень");
			mess.Add("version","Версія");
			mess.Add("critical_update","Критичне оновлення");
			mess.Add("critical_update_text","Ми настійно рекомендуємо вам оновити вашу гру т.к. поточне оновлення є вкрай не стабільним");
			mess.Add("title_update","Ура, Оновлення");
			mess.Add("context_update","На ваш пристрій вийшла нова версія гри");
			mess.Add("download_update","Завантажити оновлення");
			mess.Add("refuse","Відмовитися");
			mess.Add("ver_actual","Версія актуальна");
			mess.Add("general","Загальні");
			mess.Add("game","Гра");
			mess.Add("graphics","Графіка");
			mess.Add("volume_in_game","Звук в грі");
			mess.Add("vibrate_in_game","Вібрація в грі");
			mess.Add("language_in_game","Мова в грі");
			mess.Add("options_in_game","Параметри налаштувань");
			mess.Add("on","Включити");
			mess.Add("off","Вимкнути");
			mess.Add("on2","Включено");
			mess.Add("off2","Виключений");
			mess.Add("low","Низькі");
			mess.Add("medium","Середні");
			mess.Add("high","Високі");
			mess.Add("headlight","Світло від фар");
			mess.Add("count_grass","Кількість рослинності");
			mess.Add("count_animals","Кількість тварин");
			mess.Add("count_fps","Вибір FPS");
			mess.Add("quality_texture","Якість текстур");
			mess.Add("definition","Чіткість відео");
			mess.Add("high_2","Якісно");
			mess.Add("normally","Нормально");
			mess.Add("medium_2","Середньо");
			mess.Add("low_2","Низько");
			mess.Add("specpredl","Спецпропозиції");
			mess.Add("other","Інше");
			mess.Add("pack","Набори");
			mess.Add("guest","Гість");
			mess.Add("snow","Сніг");
			mess.Add("rain","Дощ");
			mess.Add("sun","Сонячно");
			mess.Add("weather_title","Погодні умови");
			mess.Add("time_title","Час доби");
			mess.Add("morning","Ранок");
			mess.Add("day","День");
			mess.Add("evening","Вечір");
			mess.Add("auto","Авто");
			mess.Add("downfall","Опади");
			// The line breaks here have spaces on both sides, and those spaces are kept in the
			// displayed text.
			mess.Add("none_ads_title","Відключення \n реклами");
			mess.Add("premium_7day_title","Преміум \n аккаунт");
			mess.Add("buy","Купити");
			mess.Add("attention","Увага");
			mess.Add("reselect_car","Даний автомобіль вже вибраний у вас");
			mess.Add("closed","Зачинено");
			mess.Add("pleasetouchscreen","Натисніть на екран щоб продовжити");
			mess.Add("title_progress","Триває завантаження гри");
			mess.Add("activate","Активувати");
			mess.Add("activation","Активація");
			mess.Add("inputfield_bonus_code","Введіть код сюди ...");
			mess.Add("title_bonus_code","Активація Бонус-Коду");
			mess.Add("description_bonus_window","За допомогою даного вікна можна активувати різні бонуси. Бонус-Код видається за участь у різних конкурсах які ми проводимо в нашій групі ВКонтакте.");
			mess.Add("warning_rewrite_code","Даний код вже був використаний");
			mess.Add("warning_none_db_code","Даного коду не існує");
			mess.Add("unknown_error","Невідома помилка (Зверніться до автора).");
			mess.Add("you_will_be_credited","Вам нараховано");
			mess.Add("money","Монет");
			mess.Add("you_activate_the_machine","Вам активована машина");
			mess.Add("error_4","Помилка №4 (Зверніться до автора).");
			mess.Add("loading_please_wait","Триває завантаження, будь ласка почекайте");
			mess.Add("take_a_load","Взяти вантаж");
			mess.Add("fuel_transaction_error","Ваш тип кузова не дозволяє перевозити бочки з паливом");
			mess.Add("lesopoval_transaction_error","Ваш тип кузова не дозволяє перевозити ліс");
			mess.Add("icebox_transaction_error","Ваш тип кузова не дозволяє перевозити лід");
			mess.Add("none_lenght","Не вистачає довжини лебідки");
			mess.Add("none_lenght2","Лебідка обірвалося через недостатню довжини");
			mess.Add("error_5_rope","Даний автомобіль без лебідки.");
			mess.Add("credited_with","Нараховано");
			mess.Add("monet","монет");
			mess.Add("continue","Продовжити");
			mess.Add("change_control","Управління в грі");
			mess.Add("control0","Стрілки");
			mess.Add("control1","Руль");
			mess.Add("control2","Акселерометр");
			mess.Add("exit_main_menu","Вихід у меню");
			mess.Add("exitgame","Вихід з гри");
			mess.Add("in_network","По мережі");
			mess.Add("random_game","Випадкова гра");
			mess.Add("friends_game","Гра з друзями");
			mess.Add("random_description","Випадкова гра - гра в який ви зможете пограти з абсолютно випадковими гравцями.");
			mess.Add("friends_description","Активація приватного сервера - відключить можливість підключення сторонніх гравців, а так само дозволить грати тільки з друзями.");
			// Escaped quotes again produce literal double quotes around the button name.
			mess.Add("attention_connect","Увага! кнопка \" Приватний сервер \"доступна тільки при активації преміум аккаунта.");
			mess.Add("create","Створити сервер");
			mess.Add("connect","Приєднатися до гри");
			mess.Add("name_server","Назва сервера ...");
			mess.Add("private_server","Приватний сервер");
			mess.Add("name_server_title","Назва сервера:");
			mess.Add("connecting_to","З'єднання з");
			mess.Add("not_connected","Ні підключення");
			mess.Add("connection_failed","Помилка підключення");
			mess.Add("error_select_none","Будь ласка виберіть хочаб один автомобіль");
			mess.Add("ConnectingToNameServer","Підключення до сервера");
			mess.Add("PeerCreated","Помилка підключення");
			mess.Add("Authenticating","Синхронізація");
			mess.Add("ConnectingToMasterserver","Підключення до кімнат");
			mess.Add("ConnectedToMaster","Готовий до роботи");
			
			mess.Add("multiplayer_title","Мультіплеер");
			mess.Add("OnDisconnectedFromPhoton","Ви були відключені з мережі");
			mess.Add("OnPhotonPlayerDisconnected1","Гравець");
			mess.Add("OnPhotonPlayerDisconnected2","відключився");
			mess.Add("OnPhotonPlayerConnected1","підключився");
			mess.Add("ConnectingToGameserver","Підключення до ігровому сервера");
			mess.Add("Joining","Вхід");
			mess.Add("Joined","Ви підключені");
			
			mess.Add("server_name_not_found","Сервер з даними назвою не знайдено");
			mess.Add("server_name_found","Сервер з даними назвою вже існує");
			mess.Add("count_on_map_players","На цій карті гравців");
			mess.Add("count_on_map_servers","СЕРВЕРОВ");
			
			mess.Add("fueltank_error1","Ця заправка зайнята");
			mess.Add("fueltank_progress","Йде заправка палива");
			mess.Add("fueltank_full","Ваш бак заправлений на максимум");
			mess.Add("fuelbank_full","Ваша цистерна заправлена ??на максимум");
			
			mess.Add("select_tree","виберіть найближче дерево");
			mess.Add("none_fuel_car","У вас закінчився бензин");
			
			mess.Add("option_none_ver","В даній версії гри ця опція недоступна");
			
			mess.Add("ls_upgrade","Поліпшити");
			mess.Add("ls_max","Максимально");
			mess.Add("ls_set","Вибрати");
			mess.Add("ls_be_set","Вибрані");
			mess.Add("ls_buy","Купити");
			mess.Add("ls_tuning","Тюнінг");
			mess.Add("ls_testdrive","Пробна поїздка");
			mess.Add("ls_change","Змінити");
			mess.Add("ls_non_change","Без змін");
			mess.Add("ls_wheel","Ці колеса");
			mess.Add("ls_body","Цей тюнинг");
			mess.Add("ls_allwheel","Все колеса");
			mess.Add("ls_allbody","Весь тюнинг");
			mess.Add("ls_cost","За монети");
			mess.Add("ls_donate","За гроші");
			mess.Add("ls_beep","Цей гудок");
			mess.Add("ls_allbeep","Всі гудки");
			
			mess.Add("help_window_map","Натисни на кнопку паузи, саме там знаходиться міні-карта на якій розташовані точки з різними вантажами");
			mess.Add("restart","Рестарт карти");
			
			mess.Add("earned","Зароблено за раунд");
			mess.Add("coin","Монет");
			
			mess.Add("ping","Пінг");
			mess.Add("count_players","Гравців на сервері");
			mess.Add("server","Сервер");
			mess.Add("close","Закрити");
			
			mess.Add("nick_lenght","Довжина ника повинна бути більше 3 символів і не менше 18 символів");
			mess.Add("changes_name","Зміна ніка");
			mess.Add("use_google_nick","Використовувати нік з Google");
			mess.Add("save","Зберегти");
			mess.Add("not_access_mp","У вас стара версія гри, доступ в мультиплеер заборонений (Оновіть гру на Google Play)");
			mess.Add("dissconect_server","Ви були відключені від сервера");
			mess.Add("cause_low_internet","Причина: Можливо у вас дуже слабкий інтернет.");
			mess.Add("descript_cause_low_internet","Якщо ваш пінг в грі становить <400, і у вас відбуваються переодические відключення, будь ласка напишіть в нашу тих підтримку: feedback@studio.example");
			mess.Add("reconnect","Перепідключитися");
			mess.Add("server_is_full","Сервер переповнений");
			// "full_server" is added before "load_map_mp" here; the order of Adds has no effect on
			// lookups.
			mess.Add("full_server","Сервера переповнені");
			mess.Add("load_map_mp","Завантаження мережевої карти ...");
			mess.Add("message_lenght_2","Довжина повідомлення повинна перевищувати 2 символу!");
			mess.Add("send","Відправити");
			mess.Add("your_message","Ваше повідомлення...");
			mess.Add("connect_player","Підключення до світу ...");
			mess.Add("ls_set_color","Пофарбувати");
			
			mess.Add("none_access_map","Щоб відкрити цю картку ви повинні мати два відкритих автомобіля");
			mess.Add("saves","Збереження");
			mess.Add("load","Завантажити");
			mess.Add("descript_load_data","Тут ви можете зберегти весь ваш прогрес щоб не втратити його.\n\nЗ питань пишіть в нашу тех. підтримку: feedback@studio.example або в групі ВК.");
			mess.Add("last_saved","Останнє збереження");
			mess.Add("error_send_save_data","Помилка збереження. \nЗверніться в техпідтримку: feedback@studio.example");
			mess.Add("error_send_load_data","Помилка завантаження. \nЗверніться в техпідтримку: feedback@studio.example");
			mess.Add("no_save","У вас нету збережень");
			mess.Add("load_complete","Збереження успішно активовано");
			mess.Add("save_complete_data","Ваші дані надійно збережені");
			mess.Add("absent","Відсутнє");
			mess.Add("save_data_answer","Чи не хочете ви зберегти ваші ігрові дані?");
			mess.Add("dont_press_fast","Не натискайте занадто часто!");
			
			mess.Add("error3_no_account_title","Ви не ввійшли в акаунт Play Ігри");
			mess.Add("error3_no_account_text","Без авторизації, ваші здобутки не будуть зберігатися, а також стануть недоступні деякі функції.");
			
			mess.Add("get_bonus_title","Вам активовано");
			mess.Add("trailer","Причіп");
			
			mess.Add("curr_ver","Поточна версія гри");
			
			// Screenshot remarks 0 to 5, numbered the same as in the other two cases.
			mess.Add("rnd_scr_0","Поділитися скріншотом зі своїми друзями!");
			mess.Add("rnd_scr_1","Класний скріншот!");
			mess.Add("rnd_scr_2","Ми чекаємо ваших скріншотів у нас в групі ВКонтакте");
			mess.Add("rnd_scr_3","Мені не сподобався скріншот, спробуй зробити ще!");
			mess.Add("rnd_scr_4","Мені дуже сподобався твій скріншот");
			mess.Add("rnd_scr_5","Твій скріншот найкращий!");
			
			mess.Add("title_share","Dirt On Tires");
			mess.Add("text_share","Я граю в Dirt On Tires \nСкачать можна тут: http://studio.example/download");
			
			mess.Add("for_screenshot","Для скриншота");
			
			mess.Add("up_blizko","близько");
			mess.Add("up_daleko","зверху далеко");
			mess.Add("cabina_center","З кабіни по центру");
			mess.Add("1st_face","Від першого лиця");
			mess.Add("wheel_cam","від колеса");
			mess.Add("sboky","збоку");
			mess.Add("show_cabina","Огляд на кабіну");
			mess.Add("free_cam","вільна камера");
			
			mess.Add("get_award_ads_title","Спасибі за допомогу!");
			mess.Add("get_award_ads_text","Ви отримали");
			mess.Add("get_prize","Забрати");
			
			mess.Add("bonus_title","Щоденний бонус");
			
			mess.Add("not_available","Даний тип кузова не дозволяє перевозити цей вантаж");
			
			// Ends the Ukrainian case and the switch. Because there is no default, an index
			// outside 0 to 2 reaches this point with mess left empty.
			break;
		}
	}
	
	void Update () 
	 {
	
	 }
}

/*
 * Sets the texts of the mmode, events, characters and shop buttons to the language picked by the
 * saved lisanid preference. It does this each time the object is enabled. Each label is reached by
 * the child path button/text, so renaming those children breaks the lookup. It also reads the
 * saved highest score and formats it with thousands separators through BCTextOfNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class BCButtonsLisans : MonoBehaviour {

	/// <summary>
	/// Because this runs on every enable, a language change made while this menu was hidden shows
	/// the next time it opens.
	/// </summary>
	void OnEnable () {
		BCLisans ();
	}
	
	public void BCLisans()
	{
		// PlayerPrefs.GetInt returns 0 for a key that was never saved, so a fresh install reads
		// highest as 0 and lisanid as 0.
		int high = PlayerPrefs.GetInt ("highest");
		
		string hightext = BCTextOfNumber(high);
		int lisanid = PlayerPrefs.GetInt ("lisanid");
		// Ids 1 to 10 each pick one fixed set of four labels. A lisanid of 0, or any other
		// unlisted value, falls to the default English set.
		switch (lisanid) {
		case 5:
			transform.Find("mmode").Find ("text").gameObject.GetComponent<Text>().text = "MODO MISSÃO";
			transform.Find("events").Find ("text").gameObject.GetComponent<Text>().text = "EVENTOS";
			transform.Find("characters").Find ("text").gameObject.GetComponent<Text>().text = "PERSONAGENS";
			transform.Find("shop").Find ("text").gameObject.GetComponent<Text>().text = "LOJA";
			break;
		case 4:
			transform.Find("mmode").Find ("text").gameObject.GetComponent<Text>().text = "MODO MISIÓN";
			transform.Find("events").Find ("text").gameObject.GetComponent<Text>().text = "EVENTOS";
			transform.Find("characters").Find ("text").gameObject.GetComponent<Text>().text = "CARACTERES";
			transform.Find("shop").Find ("text").gameObject.GetComponent<Text>().text = "TIENDA";
			break;
		case 8:
			transform.Find("mmode").Find ("text").gameObject.GetComponent<Text>().text = "GÖREVLER";
			transform.Find("events").Find ("text").gameObject.GetComponent<Text>().text = "ETKİNLİKLER";
			transform.Find("characters").Find ("text").gameObject.GetComponent<Text>().text = "KARAKTERLER";
			transform.Find("shop").Find ("text").gameObject.GetComponent<Text>().text = "DÜKKAN";
			break;
		case 3:
			transform.Find("mmode").Find ("text").gameObject.GetComponent<Text>().text = "MODO MISSIONE";
			transform.Find("events").Find ("text").gameObject.GetComponent<Text>().text = "ATTIVITA";
			transform.Find("characters").Find ("text").gameObject.GetComponent<Text>().text = "PERSONAGGI";
			transform.Find("shop").Find ("text").gameObject.GetComponent<Text>().text = "NEGOZIO";
			break;
		case 9:
			transform.Find("mmode").Find ("text").gameObject.GetComponent<Text>().text = "MOD TUGASAN";
			transform.Find("events").Find ("text").gameObject.GetComponent<Text>().text = "PERISTIWA";
			transform.Find("characters").Find ("text").gameObject.GetComponent<Text>().text = "CHARACTERUKAL";
			transform.Find("shop").Find ("text").gameObject.GetComponent<Text>().text = "KEDAI";
			break;
		case 6:
			transform.Find("mmode").Find ("text").gameObject.GetComponent<Text>().text = "मिशन मोड";
			transform.Find("events").Find ("text").gameObject.GetComponent<Text>().text = "कार्यक्रम";
			transform.Find("characters").Find ("text").gameObject.GetComponent<Text>().text = "कैरेक्टर";
			transform.Find("shop").Find ("text").gameObject.GetComponent<Text>().text = "दुकान";
			break;
		case 7:
			transform.Find("mmode").Find ("text").gameObject.GetComponent<Text>().text = "MISI MODE";
			transform.Find("events").Find ("text").gameObject.GetComponent<Text>().text = "KEGIATAN";
			transform.Find("characters").Find ("text").gameObject.GetComponent<Text>().text = "KARAKTER";
			transform.Find("shop").Find ("text").gameObject.GetComponent<Text>().text = "TOKO";
			break;
		case 2:
			transform.Find("mmode").Find ("text").gameObject.GetComponent<Text>().text = "MODE MISSION";
			transform.Find("events").Find ("text").gameObject.GetComponent<Text>().text = "ACTIVITÉS";
			transform.Find("characters").Find ("text").gameObject.GetComponent<Text>().text = "PERSONNAGES";
			transform.Find("shop").Find ("text").gameObject.GetComponent<Text>().text = "MAGASIN";
			break;
		case 10:
			transform.Find("mmode").Find ("text").gameObject.GetComponent<Text>().text = "وضع مهمة";
			transform.Find("events").Find ("text").gameObject.GetComponent<Text>().text = "أحداث";
			transform.Find("characters").Find ("text").gameObject.GetComponent<Text>().text = "الشخصيات";
			transform.Find("shop").Find ("text").gameObject.GetComponent<Text>().text = "متجر";
			break;
		case 1:
			transform.Find("mmode").Find ("text").gameObject.GetComponent<Text>().text = "MISSIONSMODUS";
			transform.Find("events").Find ("text").gameObject.GetComponent<Text>().text = "AKTIVITÄTEN";
			transform.Find("characters").Find ("text").gameObject.GetComponent<Text>().text = "KARAKTERE";
			transform.Find("shop").Find ("text").gameObject.GetComponent<Text>().text = "SHOP";
			break;
		default:
			transform.Find("mmode").Find ("text").gameObject.GetComponent<Text>().text = "MISSION MODE";
			transform.Find("events").Find ("text").gameObject.GetComponent<Text>().text = "EVENTS";
			transform.Find("characters").Find ("text").gameObject.GetComponent<Text>().text = "CHARACTERS";
			transform.Find("shop").Find ("text").gameObject.GetComponent<Text>().text = "SHOP";
			break;
		}

	}

	/// <summary>
	/// Writes cnt in groups of three digits separated by commas. Every group after the first is
	/// zero-padded back to three digits, because cnt % 1000 drops leading zeros.
	/// </summary>
	private string BCTextOfNumber(int cnt)
	{
		string txt = string.Empty;
		// Below 1000, which includes any negative value, the number is written as it is: 42 gives
		// 42.
		if (cnt < 1000) {
			txt = string.Empty + cnt;
		}
		else if (cnt < 1000000) {
			// In the thousands, 1005 gives a low group of 5, padded to 005, and a high part of 1,
			// so the result is 1,005.
			int fncnt = cnt % 1000;
			txt = string.Empty + fncnt;
			if (fncnt < 10) {
				txt = "00" + fncnt;
			}
			else if (fncnt < 100) {
				txt = "0" + fncnt;
			}
			int sncnt = cnt / 1000;
			txt = sncnt + "," + txt;
		}
		else if (cnt >= 1000000) {
			// In the millions, 1234567 gives a low group of 567. Then 1234 / 1000 leaves a middle
			// group of 234 and a top part of 1, so the result is 1,234,567. 2003004 goes through
			// both paddings and gives 2,003,004.
			int fncnt = cnt % 1000;
			txt = string.Empty + fncnt;
			if (fncnt < 10) {
				txt = "00" + fncnt;
			}
			else if (fncnt < 100) {
				txt = "0" + fncnt;
			}
			int sncnt = cnt / 1000;
			int sandncnt = sncnt % 1000;
			
			if (sandncnt < 10) {
				txt  = "00" + sandncnt + "," + txt;
			}
			else if (sandncnt < 100) {
				txt = "0" + sandncnt + "," + txt;
			}
			else {
				txt = sandncnt + "," + txt;
			}

			sncnt = sncnt / 1000;
			txt = sncnt + "," + txt;
		}


		return txt;
	}

}

/*
 * Shows the stored isocnt and gemcnt counts in two text fields, grouped with commas, at start and
 * whenever asked to refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class BCSetBupper : MonoBehaviour {
	public Text[] txt;
    // Use this for initialization
    void Start () {
		txt[0].text = BCTextOfNumber(PlayerPrefs.GetInt("isocnt"));
		txt[1].text = BCTextOfNumber(PlayerPrefs.GetInt("gemcnt"));
    }
    
    public void BCSetValues() {
		txt[0].text = BCTextOfNumber(PlayerPrefs.GetInt("isocnt"));
		txt[1].text = BCTextOfNumber(PlayerPrefs.GetInt("gemcnt"));
	}

	public void SetBoryum() {
		txt[0].text = BCTextOfNumber(PlayerPrefs.GetInt("isocnt"));
	}

	public void SetTitanium() {
		txt[1].text = BCTextOfNumber(PlayerPrefs.GetInt("gemcnt"));
	}

	/// <summary>
	/// Groups digits by thousands, padding every group after the first to three digits: 5 gives
	/// "5", 12045 gives "12,045", 3004007 gives "3,004,007". Numbers of a million or more pad the
	/// middle group and recurse for the rest; negative counts print unformatted.
	/// </summary>
	string BCTextOfNumber(int cnt) {
		string rest = string.Empty;
		if (cnt < 1000) {
			rest = string.Empty + cnt;
		} else if (cnt < 1000000) {
			int cc = cnt % 1000;
			rest = string.Empty + cc;
			if (cc < 10) {
				rest = "00" + cc;
			} else if (cc < 100) {
				rest = "0" + cc;
			}
			cc = cnt / 1000;
			rest = cc + "," + rest;
		} else if (cnt >= 1000000) {
			int cc = cnt % 1000;
			rest = string.Empty + cc;
			if (cc < 10) {
				rest = "00" + cc;
			} else if (cc < 100) {
				rest = "0" + cc;
			}
			cc = cnt / 1000;
			int c1 = cc % 1000;
			if (c1 < 10) {
				rest = "00" + c1 + "," + rest;
			} else if (c1 < 100) {
				rest = "0" + c1 + "," + rest;
			} else {
				rest = c1 + "," + rest;
			}
			cc /= 1000;
			rest = BCTextOfNumber(cc) + "," + rest;
		}
		return rest;
	}
}

/*
 * XORs each character with the key from SaveManager.korwinkrul, cycling the key, so one call both
 * encodes and decodes.
 */
using UnityEngine;

public static class JanSzyfratorDrugi {
	
	public static string DecEnc(string msg)
	{
		string kod = (string)SaveManager.korwinkrul;
		string wych = string.Empty;
		for (int i = 0; i<msg.Length; i++) {
			wych+=(char)(msg[i] ^ kod[i%kod.Length]);
		}
		return wych;
	}
}

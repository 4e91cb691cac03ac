using UnityEngine;

/// <summary>
/// The soundtrack code shown after the outro: seven random characters and a check character.
/// </summary>
public class MusicCodeGenerator {
	// 31 characters (no I, O, 0, 1 or 9), a prime count, so the weighted check below catches
	// every single changed character and every swap of two different ones among the first seven.
	const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ2345678";
	const int codeLength = 8;

	public static string CreateCode() {
		string code = "";
		for (int i = 0; i < codeLength - 1; i++) {
			code += chars[Random.Range(0, chars.Length)];
		}
		return code + CheckChar(code);
	}

	/// <summary>
	/// Accepts a code made by CreateCode, in either case and with spaces around it.
	/// </summary>
	public static bool CheckCode(string code) {
		if (code == null) {
			return false;
		}
		code = code.Trim().ToUpper();
		if (code.Length != codeLength) {
			return false;
		}
		for (int i = 0; i < codeLength; i++) {
			if (chars.IndexOf(code[i]) == -1) {
				return false;
			}
		}
		return code[codeLength - 1] == CheckChar(code.Substring(0, codeLength - 1));
	}

	// The check character: the sum of each character's index times its place (1..7), modulo 31.
	static char CheckChar(string body) {
		int sum = 0;
		for (int i = 0; i < body.Length; i++) {
			sum += chars.IndexOf(body[i]) * (i + 1);
		}
		return chars[sum % chars.Length];
	}
}

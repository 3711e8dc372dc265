/*
 * Provides Left, Right and Mid substring helpers that copy characters into a StringBuilder.
 * Lengths running past the end are clamped, and an empty source or non-positive length returns an
 * empty string.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SecretHolder {
public class StringPuller {
	public string Left(string TargetStr, int iLength) {
		System.Text.StringBuilder ReturnStr = new System.Text.StringBuilder();
		
		if (TargetStr != "" && iLength > 0) {
			if (iLength > TargetStr.Length) {
				iLength = TargetStr.Length;
			}

			char[] CArr = TargetStr.ToCharArray();
			
			for ( int i = 0 ; i <= iLength - 1 ; i++ ) {
                ReturnStr.Append(CArr[i]);
			}
		}
        return ReturnStr.ToString();
	}
	
	public string Right(string TargetStr, int iLength) {
		System.Text.StringBuilder ReturnStr = new System.Text.StringBuilder();
		
		if (TargetStr != "" && iLength > 0) {
			if (iLength > TargetStr.Length) {
				iLength = TargetStr.Length;
			}

			char[] CArr = TargetStr.ToCharArray();
			
            // For "abcde" with length 2, i runs from 3 to 4, giving "de".
            for (int i = TargetStr.Length - iLength; i <= (TargetStr.Length - 1); i++)
            {
                ReturnStr.Append(CArr[i]);
			}
		}
        return ReturnStr.ToString();
	}
	
	public string Mid(string TargetStr, int StartPoint, int iLength) {
		System.Text.StringBuilder ReturnStr = new System.Text.StringBuilder();

		// StartPoint is 1-based, so a start of 0 or past the last character returns an empty
		// string.
		if (TargetStr != "" && iLength > 0 && StartPoint > 0 && StartPoint <= TargetStr.Length) {
			// For "abcde" with start 4 and length 5, 4-2+5=7 exceeds 4, so the length becomes 2
			// and the result is "de".
			if (StartPoint - 2 + iLength > TargetStr.Length - 1) {
				// 残りの文字列より，取得したい文字列長の方が大きい場合
				// 取得すべき長さを「残りの文字列の長さ」へと修正
				iLength = TargetStr.Length + 1 - StartPoint;
			}

			char[] CArr = TargetStr.ToCharArray();
			
			for ( int i = StartPoint - 1 ; i <= StartPoint - 2 + iLength; i++ ) {
                ReturnStr.Append(CArr[i]);
			}
		}
        return ReturnStr.ToString();
	}

}
}

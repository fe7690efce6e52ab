using UnityEngine;

public class CreateDialogScript : MonoBehaviour {
public static CreateDialogScript instanse;

	string[] dialogs = new string[20];
	static string[] SelectTexts;
	private int redy;
	private int count;
	// Use this for initialization
	void Start () {
		instanse = this;
		for (int i = 0; i < 20 ; i++){
			dialogs[i] = string.Empty;
		}
	}//Start

	public string[] CreateDialog(int lognum, string[] texts){
		count = 1;
		redy = 0;
		if(dialogs.Length <= lognum){
			dialogs = new string[lognum + 1];
		}
		while(true){
			if(redy < lognum){
				if(texts[redy].Equals("[s]")){
					break;
				}else{
					var sub = texts[redy].Substring(0, 1);
					if(sub.Equals ("[") || sub.Equals ("*") || sub.Equals (";") || sub.Equals ("@")){
						var subS= texts[redy].Length >= 4 ? texts[redy].Substring(0, 4) : texts[redy];
						if(subS.Equals ("[lin")){
							var dia = texts[redy].Split(new char[]{' ','"'}, System.StringSplitOptions.RemoveEmptyEntries);
							dialogs[count] = dia[2];
							count += 1;
						}
					}else{
							dialogs[count] = texts[redy];
							count += 1;
					}//if(sub....
				}//[s]end if
				redy += 1;
			}else{
				break;
			}//if redu
		}//while
		dialogs[0] = string.Empty + count;
		return dialogs;
	}//CreateDialog
}//class

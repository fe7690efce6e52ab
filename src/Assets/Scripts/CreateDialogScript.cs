/*
 * Gathers the displayable lines of a script text array into a reused buffer, stopping at the first
 * "[s]" line or after lognum entries. Plain lines are copied as they are. Lines starting with [,
 * *, ; or @ are skipped, except those starting with "[lin", whose third token is kept. Slot 0
 * holds the count as text.
 */
using UnityEngine;

public class CreateDialogScript : MonoBehaviour {
public static CreateDialogScript instanse;

	string[] dialogs = new string[20];
	static string[] SelectTexts;
	private int readnum;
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
		readnum = 0;
		if(dialogs.Length <= lognum){
			dialogs = new string[lognum + 1];
		}
		while(true){
			if(readnum < lognum){
				if(texts[readnum].Equals("[s]")){
					break;
				}else{
					var sub = texts[readnum].Substring(0, 1);
					if(sub.Equals ("[") || sub.Equals ("*") || sub.Equals (";") || sub.Equals ("@")){
						var subS= texts[readnum].Length >= 4 ? texts[readnum].Substring(0, 4) : texts[readnum];
						if(subS.Equals ("[lin")){
							var dia = texts[readnum].Split(new char[]{' ','"'}, System.StringSplitOptions.RemoveEmptyEntries);
							dialogs[count] = dia[2];
							count += 1;
						}
					}else{
							dialogs[count] = texts[readnum];
							count += 1;
					}//if(sub....
				}//[s]end if
				readnum += 1;
			}else{
				break;
			}//if readnum
		}//while
		// Because count starts at 1, slot 0 holds the stored line count plus one; storing two
		// lines gives "3", with the lines in slots 1 and 2.
		dialogs[0] = string.Empty + count;
		return dialogs;
	}//CreateDialog
}//class

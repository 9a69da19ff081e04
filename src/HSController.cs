using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

public class HSController : MonoBehaviour {

	private string secretKey = "YOUR_SECRET_KEY";
	public string addScoreURL = "http://scores.example/testigrice/addscore.php?";
	public string highscoreURL = "http://scores.example/testigrice/display.php";
	
	void Start () {
		GetSHA1HashString("opremdobro");
	}
	
	// remember to use StartCoroutine when calling this function!
	IEnumerator PostScores(string name, int score)
	{
		// The name is URL-escaped and the score appended as is; addScoreURL must end with "?" or
		// "&".
		string post_url = addScoreURL + "name=" + WWW.EscapeURL(name) + "&score=" + score;

		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done

		// Failures are only printed; nothing retries.
		if (hs_post.error != null)
		{
		print("There was an error posting the high score: " + hs_post.error);
		}
	}

	// remember to use StartCoroutine when calling this function!
	IEnumerator GetScores()
	{
		WWW hs_get = new WWW(highscoreURL);
		yield return hs_get;
		
		if (hs_get.error != null)
		{
			print("There was an error getting the high score: " + hs_get.error+"    "+hs_get.url);
		}
		else
		{
		print("KONEKTOVAN"+hs_get.text);
	}
	}
	
	 
	
	/// <summary>
	/// Returns SHA1 as 40 lowercase hex chars (20 bytes). ASCII encoding turns non-ASCII characters
	/// into '?' before hashing.
	/// </summary>
	public static string GetSHA1HashString(string unhashed)
    {
		// Logs both the input and the hash.
		Debug.Log("Generating SHA1 hash value from: \"" + unhashed + "\"");
	  	byte[] unhashedBytes = Encoding.ASCII.GetBytes(unhashed);
		SHA1 sha1 = SHA1.Create();
        byte[] hashedBytes = sha1.ComputeHash(unhashedBytes);
    	
		
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hashedBytes.Length; i++)
		{
			sb.Append(hashedBytes[i].ToString("x2")); //Format in hexadecimal
		}
		
		Debug.Log("sha1 : "+sb.ToString());
		return sb.ToString();
	}
	
	
}

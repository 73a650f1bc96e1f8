/*
 * Sends JSON payloads to three endpoints on the configured host in coroutines. Weapon purchases
 * and game end go through PostGeneric, which only logs the outcome. Game start goes through
 * PostGameSession, which reads the response body as an integer session id and writes it to
 * session_id.txt under Application.dataPath. Each public method returns at once and the request
 * finishes on later frames.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;

public class script_apiHandler : MonoBehaviour
{
    [SerializeField]
    string host = "https://reporting.example";

    void Awake () {
    }

    public void post_weaponPurchases (string payload) {
        // Nothing is returned to the caller; success or failure shows only in the log.
        StartCoroutine(PostGeneric(
            host + "/submit_purchases",
            payload,
            "Posted weapon purchases",
            "Failed to post weapon purchases"
        ));
    }

    public void post_gameStart (string payload) {
        StartCoroutine(PostGameSession(
            host + "/open_game_session",
            payload
        ));
    }

    public void post_gameEnd (string payload) {
        StartCoroutine(PostGeneric(
            host + "/close_game_session",
            payload,
            "Successfully ended game session",
            "Failed to end game session"
        ));
    }


    // https://docs.unity3d.com/Manual/UnityWebRequest-SendingForms.html
    IEnumerator PostGeneric(string url, string payload, string successMessage, string errorMessage)
    {
        // Encode payload to bytes
        byte[] payload_bytes = new System.Text.UTF8Encoding().GetBytes(payload);
        
        using UnityWebRequest www = UnityWebRequest.Post(url, "POST");
        // Post with a string body would send that string form-encoded; replacing the upload
        // handler makes the raw UTF-8 JSON bytes the body instead.
        www.uploadHandler = new UploadHandlerRaw(payload_bytes);
        www.SetRequestHeader("Content-Type", "application/json");
        // The coroutine pauses here until the request completes or fails.
        yield return www.SendWebRequest();

        if(www.result != UnityWebRequest.Result.Success)
        {
            Debug.Log(errorMessage + ":::::" + www.error);
        }
        else
        {
            Debug.Log(successMessage);
            yield return www.result;
        }
    }

    IEnumerator PostGameSession(string url, string payload)
    {
        // Encode payload to bytes
        byte[] payload_bytes = new System.Text.UTF8Encoding().GetBytes(payload);
        
        using UnityWebRequest www = UnityWebRequest.Post(url, "POST");
        www.uploadHandler = new UploadHandlerRaw(payload_bytes);
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();

        if(www.result != UnityWebRequest.Result.Success)
        {
            Debug.Log(www.error);
        }
        else
        {
            // Save game session in file
            GameSession session = new GameSession();
            // Convert.ToInt32 throws FormatException unless the body is a plain integer; a body of
            // "42" gives id 42.
            session.id = System.Convert.ToInt32(www.downloadHandler.text);

            // Replaces any earlier file; with id 42 the file holds {"id":42}.
            File.WriteAllText(Application.dataPath + "/session_id.txt", JsonUtility.ToJson(session));
        }
    }

    /// <summary>
    /// JsonUtility.ToJson needs an object rather than a bare int, so the id is wrapped in this
    /// class.
    /// </summary>
    class GameSession {
        public int id;
    }
}

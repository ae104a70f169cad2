/*
 * At scene start, probes the internet with a blocking web request and keeps a saved count of
 * offline starts. A first offline start is counted and allowed, a later one shows a message and
 * quits after ten seconds, and any online start resets the count. Update waits past the third
 * second of play, then shows optionObject and destroys this object, unless a further offline start
 * is still counting down.
 */
using System.Collections; 
using System.Collections.Generic;
using System.Net;
using System; 
using UnityEngine;

public class OnlineCheck : MonoBehaviour { 
    bool connection;
    GUIText textGui;
    int isOnlineCounter;

    public GameObject optionObject;
    int timeCounter;

    IEnumerator Start() { 
        // Runs synchronously inside Start, so the frame stalls until the request succeeds or
        // throws.
        connection = CheckForInternetConnection();
        textGui = GetComponent(typeof(GUIText)) as GUIText;
        textGui.text = "Yükleniyor...";

        // Returns 0 for a never-saved key, so a first offline start passes.
        isOnlineCounter = PlayerPrefs.GetInt("isOnlineCounter");

        if(!connection){  
            if(isOnlineCounter >= 1){
                textGui.text = "Internet Connection : " + connection + "\nInternet bağlantınız yok çıkılıyor. \nHarcanan Giriş: " + isOnlineCounter;
                yield return new WaitForSeconds(10);
                Application.Quit(); 
            }else{
                PlayerPrefs.SetInt("isOnlineCounter", isOnlineCounter+1);
                PlayerPrefs.Save(); 
            }
        }else{
            PlayerPrefs.SetInt("isOnlineCounter", 0);
            PlayerPrefs.Save(); 
        } 
    }
   
    void Update() {
        timeCounter = Mathf.CeilToInt(Time.time); 
        print(timeCounter);
        // Not while a further offline start is closing, so that its Start coroutine lives to quit; a
        // return to this scene later on is no start.
        if(timeCounter>3 && (connection || isOnlineCounter < 1 || Time.timeSinceLevelLoad < Time.time)){
            optionObject.gameObject.SetActive(true);
            Destroy(this.gameObject);

        }
    }
    
    public bool CheckForInternetConnection()
    {
        WebClient client = null;
        IDisposable stream = null;

        try
        {
            client = new WebClient();
            stream = client.OpenRead("http://www.google.com");
            return true;
        }
        catch (Exception)
        {
            return false;
        }
        finally
        {
            if (client != null) { client.Dispose(); }
            if (stream != null) { stream.Dispose(); }
        }
    }
}

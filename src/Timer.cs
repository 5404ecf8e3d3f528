/*
 * Pauses the game by setting Time.timeScale to 0 and resumes it after timeToWait milliseconds of
 * wall-clock time. Time is measured with DateTime.Now because scaled frame time stops while
 * paused.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{

    public bool isPaused = false;
    public float timeToWait = 2000;
    public float remainingTimeToWait;

    public DateTime dateTime;
    public DateTime newDateTime;

    void Update(){


        newDateTime = DateTime.Now;
        if(remainingTimeToWait > 0){
            TimeSpan timeSpan = newDateTime - dateTime;
            // Subtracts the real time since the last frame: at 60 frames per second that is about
            // 16.7 ms each, so 2000 lasts roughly 120 frames.
            remainingTimeToWait -= (float)timeSpan.TotalMilliseconds;

            if(remainingTimeToWait <= 0){
                UnpauseGame();
            }
            
        } else{
            // If paused with no time left, for example when timeToWait is 0 or less, the game
            // resumes on the next frame.
            if(isPaused){
                UnpauseGame();
            }
        }
        dateTime = DateTime.Now;
    }

    public void OnApplicationPause(bool pause){

    }

    public void PauseGame()
    {
        Time.timeScale = 0;
        remainingTimeToWait = timeToWait;
        dateTime = DateTime.Now;
        newDateTime = DateTime.Now;
        isPaused = true;
    }

    public void UnpauseGame()
    {
        Time.timeScale = 1;
        isPaused = false;
    }

    public void togglePause(){
        if(isPaused){
            UnpauseGame();
        } else{
            PauseGame();
        }
    }
}

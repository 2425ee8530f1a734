/*
 * Drives the in-game HUD: life and shield bars, spare life and bomb counters, the zero-padded
 * score, the pause and bomb buttons, and icons for the active primary and secondary weapons. Start
 * and restart share the same reset of timers, bars and counters, and restart also destroys every
 * object tagged Enemy, Bonus or Laser. setEnergy and setEnergyShield only store targets;
 * FixedUpdate then moves the displayed bars toward them by a fixed step on each tick. onPause, the
 * Escape key and the application going to the background all disable the pause and bomb buttons
 * until resume is called. Counts and upgrade levels come from the GameManagerScript singleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class HudScript : MonoBehaviour
{
    public tk2dTextMesh nbLifeTxt;
    public tk2dButton    bomb;
    public tk2dTextMesh  nbBombTxt;
        
    public List<GameObject> listAnchor;

    private int    _score;


    public GameObject btnPause;
    public GameObject textScore;
    public GameObject life;
    public GameObject lifeLife;
    public GameObject lifeShieldBar;
    public GameObject splashWhite;
           
    public AudioClip sndBtn;
    public AudioClip sndExplosion;
    public GameManagerScript gms;

    /// <summary>
    /// Shield bar fractions: the public value is what the bar currently shows, and the private one
    /// is the target set by setEnergyShield.
    /// </summary>
    public float percentLifeShield;
    private float newPercentLifeShield;
    private float percentLife;
    private float newPercentLife;

    /// <summary>
    /// Fraction each bar moves toward its target on every fixed tick.
    /// </summary>
    private float speedAnimLife = 0.1f;
       
    public  float       rateBomb;
    public  float       damageBomb;
    /// <summary>
    /// Seconds left before another bomb may fire. It counts down in FixedUpdate and is set to
    /// rateBomb by each bomb.
    /// </summary>
    private float       nextBombTime;

    public GameObject arc;
    public GameObject fire;
    public GameObject bigLaser;
    public GameObject missile;

    public tk2dTextMesh lvlPrimary;
    public tk2dTextMesh lvlSecondary;
    public GameObject cadrePrimary;
    public GameObject cadreSecondary;

    private void Start()
    {
        timeCurSplashWhite = 0.0f;

        nextBombTime    = 0.0f;
        score = 0;

  
        percentLife = 1.0f;
        newPercentLife = 1.0f;

        percentLifeShield = 0.0f;
        newPercentLifeShield = 0.0f;

        splashWhite.renderer.enabled = false;

        // Shows spare lives, excluding the one in play, so three lives display as X2.
        nbLifeTxt.text = "X"+(GameManagerScript.Instance.nbLife-1);
        nbLifeTxt.Commit();
  
        bomb.ButtonPressedEvent += onBomb;
        nbBombTxt.text = "X"+GameManagerScript.Instance.nbBomb;
        nbBombTxt.Commit();
        
        
        tk2dButton buttonPause = btnPause.GetComponent<tk2dButton>();
        buttonPause.ButtonPressedEvent += onPause;

        foreach(GameObject anchor in listAnchor)
        {
            ConfigManager.Instance.fixScale(anchor.transform);

            tk2dCameraAnchor tk2dAnchor = anchor.GetComponent<tk2dCameraAnchor>();
            tk2dAnchor.tk2dCamera = Camera.main.GetComponent<tk2dCamera>();
        }
        ConfigManager.Instance.fixScale(splashWhite.transform);

        // The life bar's width depends on the Life upgrade level, 0 to 3; any other level keeps
        // the prefab's scale.
        switch(GameManagerScript.Instance.GetLevelUp(UpgradeType.Life))
        {
        case 0:
            life.transform.localScale = new Vector3(0.5f, 1, 1);
            break;
        case 1:
            life.transform.localScale = new Vector3(0.66f, 1, 1);
            break;
        case 2:
            life.transform.localScale = new Vector3(0.82f, 1, 1);
            break;
        case 3:
            life.transform.localScale = new Vector3(1,    1, 1);
            break;
        }

        resetHudShoot();
    }
          
    public void restart()
    {
        timeCurSplashWhite = 0.0f;

        nextBombTime    = 0.0f;
        score = 0;
        
        
        percentLife = 1.0f;
        newPercentLife = 1.0f;
        
        percentLifeShield = 0.0f;
        newPercentLifeShield = 0.0f;
        
        splashWhite.renderer.enabled = false;
        
        
        GameObject[] listEnemy = GameObject.FindGameObjectsWithTag("Enemy");
        foreach(GameObject enemy in listEnemy)
        {
            Destroy(enemy);
        }

        listEnemy = GameObject.FindGameObjectsWithTag("Bonus");
        foreach(GameObject bonus in listEnemy)
        {
            Destroy(bonus);
        }

        listEnemy = GameObject.FindGameObjectsWithTag("Laser");
        foreach(GameObject laser in listEnemy)
        {
            Destroy(laser);
        }        
        
        nbLifeTxt.text = "X"+(GameManagerScript.Instance.nbLife-1);
        nbLifeTxt.Commit();
        nbBombTxt.text = "X"+GameManagerScript.Instance.nbBomb;
        nbBombTxt.Commit();
        
        bomb.enabled = true;

        // The bars are written directly here because current and target are now equal, so
        // FixedUpdate will not touch them.
        lifeLife.transform.localScale = new Vector3(percentLife, 1, 1);
        lifeShieldBar.transform.localScale = new Vector3(percentLifeShield, 1, 1);

        resetHudShoot();
    }

    void OnApplicationPause(bool pause) 
    {
        if(pause) 
        {

            tk2dButton buttonPause = btnPause.GetComponent<tk2dButton>();
            // Pauses only if the pause button is still enabled, so a game that is already paused
            // is not paused again when the app goes to the background.
            if(buttonPause.enabled)
            {
                SoundManager.Instance.pauseMusic();
                SoundManager.Instance.playSound(SoundType.Btn);
                buttonPause.enabled = false;
                bomb.enabled        = false;      
                GameManagerScript.Instance.pauseGame();                
            }
        }
    }

    /// <summary>
    /// Also reached from the Escape key in Update, which passes null for the button.
    /// </summary>
    void onPause(tk2dButton btn)
    {
        SoundManager.Instance.pauseMusic();
        SoundManager.Instance.playSound(SoundType.Btn);
        tk2dButton buttonPause = btnPause.GetComponent<tk2dButton>();
        buttonPause.enabled = false;
        bomb.enabled        = false;    
        GameManagerScript.Instance.pauseGame();  
    }

    /// <summary>
    /// Only re-enables the pause and bomb buttons; it does not change GameManagerScript's pause
    /// state.
    /// </summary>
    public void resume()
    {
        tk2dButton buttonPause = btnPause.GetComponent<tk2dButton>();
        buttonPause.enabled = true;
        bomb.enabled        = true;         
    }

    void onBomb(tk2dButton btn)
    {
        // No bomb can fire while the game is paused.
        if(GameManagerScript.Instance.pause)
        {
            return;
        }

        // A bomb needs the cooldown to have run out and at least one bomb left.
        if(nextBombTime <= 0 &&
           GameManagerScript.Instance.nbBomb > 0)
        {
            SoundManager.Instance.playSound(SoundType.Explosion);
            SoundManager.Instance.vibrate();

            GameObject[] listEnemy = GameObject.FindGameObjectsWithTag("Enemy");
            foreach(GameObject enemy in listEnemy)
            {
                // Objects tagged Enemy that have no EnemyScript are skipped.
                EnemyScript es = enemy.GetComponent<EnemyScript>();
                if(es)
                {
                    es.damageEnemy(damageBomb);
                }
            }   
            GameManagerScript.Instance.nbBomb--;
            nbBombTxt.text = "X"+GameManagerScript.Instance.nbBomb;
            nbBombTxt.Commit();

            nextBombTime = rateBomb;

            splashWhite.renderer.enabled = true;
            // Starts the white flash, which FixedUpdate hides after timeSplashWhite seconds.
            timeCurSplashWhite = timeSplashWhite;
            // Using the last bomb disables the button; restart turns it back on.
            if(GameManagerScript.Instance.nbBomb == 0)
            {
                bomb.enabled = false;
            }
        }
    }

    /// <summary>
    /// Blends each channel with no clamping: a t of 0 returns begin, 1 returns end, and 0.5 gives
    /// the midpoint of each channel.
    /// </summary>
    private Color linearColor(Color begin, Color end, float t)
    {
        Color outColor = new Color();
        outColor.r = end.r * t + begin.r*(1 - t);
        outColor.g = end.g * t + begin.g*(1 - t);
        outColor.b = end.b * t + begin.b*(1 - t);
        outColor.a = end.a * t + begin.a*(1 - t);

        return outColor;
    }

    /// <summary>
    /// Only sets the target; FixedUpdate animates the bar toward it.
    /// </summary>
    public void setEnergy(float percent)
    {
        newPercentLife = percent;
    }
    public void setEnergyShield(float percent)
    {
        newPercentLifeShield = percent;
    }

    /// <summary>
    /// Refreshes the counter from nbLife. While lives remain, it refills the life bar and empties
    /// the shield bar at once, bypassing the animation.
    /// </summary>
    public void loseLife()
    {
        nbLifeTxt.text = "X"+(GameManagerScript.Instance.nbLife-1);
        nbLifeTxt.Commit();

        if(GameManagerScript.Instance.nbLife > 0)
        {
            percentLife = 1.0f;
            newPercentLife = 1.0f;
            lifeLife.transform.localScale = new Vector3(1, 1, 1);

            percentLifeShield = 0.0f;
            newPercentLifeShield = 0.0f;
            lifeShieldBar.transform.localScale = new Vector3(0, 1, 1);            
        }
    }
        
    /// <summary>
    /// Setting the score also refreshes the score text, left-padded with zeros to nine digits: 1234
    /// shows as 000001234, and a score of nine or more digits is shown unpadded.
    /// </summary>
    public int score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;
            tk2dTextMesh scoreTxt = textScore.GetComponent<tk2dTextMesh>();
            scoreTxt.text = string.Empty + this.score;
            for(int i = scoreTxt.text.Length; i < 9; i++) 
            {
                scoreTxt.text = "0" + scoreTxt.text;
            }

            scoreTxt.Commit();
        }
    }

    
    public void addScore(int value)
    {
        score += value;
    }
    /// <summary>
    /// Seconds of the white flash still to show after a bomb.
    /// </summary>
    float timeCurSplashWhite;
    private float timeSplashWhite = 0.1f;
    void FixedUpdate()
    {

        // While the game is paused, the bomb cooldown, the flash and the bar animations all
        // freeze.
        if(GameManagerScript.Instance.pause)
            return;

        if(nextBombTime > 0.0f)
        {
            // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed timestep, so this
            // counts down by one fixed step per tick.
            nextBombTime -= Time.deltaTime;
        }

        if(timeCurSplashWhite > 0.0f)
        {
            timeCurSplashWhite -= Time.deltaTime;
            if(timeCurSplashWhite <= 0.0f)
            {
                splashWhite.renderer.enabled = false;
            }
        }

        // Moves the shown fraction one speedAnimLife step toward the target and clamps it so it
        // never overshoots. Example: from 1.0 to 0.25 the bar shows 0.9, 0.8 and so on down to
        // 0.3, then clamps to 0.25 on the eighth tick.
        if(percentLife != newPercentLife)
        {
            if(percentLife > newPercentLife)
            {
                percentLife -= speedAnimLife;
                if(percentLife < newPercentLife)
                {
                    percentLife = newPercentLife;
                }
            }
            else
            {
                percentLife += speedAnimLife;
                if(percentLife > newPercentLife)
                {
                    percentLife = newPercentLife;
                }
            }

            lifeLife.transform.localScale = new Vector3(percentLife, 1, 1);
        }


        // Uses the same stepping as the life bar, applied to the shield bar.
        if(percentLifeShield != newPercentLifeShield)
        {
            if(percentLifeShield > newPercentLifeShield)
            {
                percentLifeShield -= speedAnimLife;
                if(percentLifeShield < newPercentLifeShield)
                {
                    percentLifeShield = newPercentLifeShield;
                }
            }
            else
            {
                percentLifeShield += speedAnimLife;
                if(percentLifeShield > newPercentLifeShield)
                {
                    percentLifeShield = newPercentLifeShield;
                }
            }
            lifeShieldBar.transform.localScale = new Vector3(percentLifeShield, 1, 1);
        }
    }

    void Update()
    {
        // Escape pauses the game only when it is not already paused.
        if (!GameManagerScript.Instance.pause && Input.GetKeyDown (KeyCode.Escape))
            onPause(null);
    }


    /// <summary>
    /// Hides every weapon icon, level label and frame. The primary label's text is reset to 0 over
    /// the fire upgrade maximum but stays hidden.
    /// </summary>
    public void resetHudShoot()
    {
        fire.renderer.enabled = false;
        lvlPrimary.renderer.enabled = false;
        lvlPrimary.text = 0 + "/" + GameManagerScript.Instance.GetLevelUp(UpgradeType.Power_Fire);
        lvlPrimary.Commit();

        arc.renderer.enabled = false;
        missile.renderer.enabled = false;
        bigLaser.renderer.enabled = false;
        lvlSecondary.renderer.enabled = false;

        cadrePrimary.renderer.enabled = false;
        cadreSecondary.renderer.enabled = false;
    }

    /// <summary>
    /// Fire, Arc and BigLaser share the primary slot, so showing one hides the other two; Missile
    /// uses the secondary slot on its own. Labels read the current level over the maximum upgrade
    /// level, with the maximum taken from GetLevelUp.
    /// </summary>
    public void setHudShoot(BonusScript.BonusType shoot, int level)
    {
        switch(shoot)
        {
        case BonusScript.BonusType.Fire:
        {
            // Unlike the other weapons, the fire level is shown as is. Zero or below hides the
            // fire icon, and exactly zero also hides the arc and big laser icons.
            if(level <= 0)
            {
                fire.renderer.enabled = false;
                lvlPrimary.renderer.enabled = false;
                cadrePrimary.renderer.enabled = false;

                if(level == 0)
                {
                    arc.renderer.enabled = false;
                    bigLaser.renderer.enabled = false;
                }
            }
            else
            {
                arc.renderer.enabled = false;
                bigLaser.renderer.enabled = false;
                fire.renderer.enabled = true;
                lvlPrimary.text = level + "/" + GameManagerScript.Instance.GetLevelUp(UpgradeType.Power_Fire);
                lvlPrimary.Commit();
                lvlPrimary.renderer.enabled = true;
                cadrePrimary.renderer.enabled = true;
            }            
        }break;
        case BonusScript.BonusType.Arc:
        {
            if(level < 0)
            {
                arc.renderer.enabled = false;
                lvlPrimary.renderer.enabled = false;
                cadrePrimary.renderer.enabled = false;
            }
            else
            {
                fire.renderer.enabled = false;
                bigLaser.renderer.enabled = false;
                arc.renderer.enabled = true;
                // Arc, Missile and BigLaser levels are zero-based, so level 2 displays as 3 over
                // the maximum. A negative level hides that weapon instead.
                lvlPrimary.text = (level+1) + "/" + GameManagerScript.Instance.GetLevelUp(UpgradeType.Power_Arc);
                lvlPrimary.Commit();
                lvlPrimary.renderer.enabled = true;
                cadrePrimary.renderer.enabled = true;
            } 
        }break;

        case BonusScript.BonusType.Missile:
        {
            if(level < 0)
            {
                missile.renderer.enabled = false;
                lvlSecondary.renderer.enabled = false;
                cadreSecondary.renderer.enabled = false;
            }
            else
            {
                missile.renderer.enabled = true;
                lvlSecondary.text = (level+1) + "/" + GameManagerScript.Instance.GetLevelUp(UpgradeType.Power_Missile);
                lvlSecondary.Commit();
                lvlSecondary.renderer.enabled = true;
                cadreSecondary.renderer.enabled = true;
            } 
        }break;


        case BonusScript.BonusType.BigLaser:
        {
            if(level < 0)
            {
                bigLaser.renderer.enabled = false;
                lvlPrimary.renderer.enabled = false;
                cadrePrimary.renderer.enabled = false;
            }
            else
            {
                fire.renderer.enabled = false;
                arc.renderer.enabled = false;
                bigLaser.renderer.enabled = true;
                lvlPrimary.text = (level+1) + "/" + GameManagerScript.Instance.GetLevelUp(UpgradeType.Power_BigLaser);
                lvlPrimary.Commit();
                lvlPrimary.renderer.enabled = true;
                cadrePrimary.renderer.enabled = true;
            } 
        }break;
        }
    }

}

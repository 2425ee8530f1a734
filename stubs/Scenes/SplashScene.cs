// Stand-in for the Splash scene of the editor's asset files: the camera and the object carrying the five managers
// that live on through every scene, with their inspector values.
using System.Collections.Generic;
using UnityEngine;

public static class SplashScene
{
	public static void Build() {
		Scenes.Camera();
		GameObject go=new GameObject("Managers");
		go.AddComponent<ConfigManager>();

		ManagerScript manager=go.AddComponent<ManagerScript>();
		for(int i=0;i<manager.listAchievements.Length;++i)
			manager.listAchievements[i]="ach."+(AchievementType)i;

		SoundManager sound=go.AddComponent<SoundManager>();
		sound.listSound=new List<AudioClip>();
		for(SoundType s=SoundType.Btn;s<=SoundType.Lose;++s)
			sound.listSound.Add(new AudioClip(s.ToString()));
		sound.listAudio=new AudioSource[] { go.AddComponent<AudioSource>(), go.AddComponent<AudioSource>() };
		sound.effect=go.AddComponent<AudioSource>();

		PluginScript plugin=go.AddComponent<PluginScript>();
		plugin.mmusia=plugin.inApp=plugin.tracker=plugin.gameCenter=plugin.pub=plugin.cloud=true;
		PubAndroid banner=new PubAndroid();
		banner.identifier="banner";
		banner.type=AdType.BANNER;
		banner.posX=AdPos.CENTER_HORIZONTAL;
		banner.posY=AdPos.BOTTOM;
		plugin.listPubAndroid.Add(banner);
		plugin.idenTrackerAndroid="tracker";

		TransManager trans=go.AddComponent<TransManager>();
		trans.PitchBlackTexture=new Texture2D(64, 64);
		trans.NextScene="MenuScene";
	}
}

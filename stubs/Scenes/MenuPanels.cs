// Stand-in for the Menu prefab of the editor's asset files: MenuScript with its six panels (main menu, options,
// upgrade shop with its prices, level select, star store, popup), each with the objects its fields name.
using UnityEngine;
using System.Collections.Generic;

public static partial class MenuScene
{
	// Upgrade slots in UpgradeType order; the buttons end in "n1" … "n10" as UpgradeMenuScript parses them.
	static readonly string[] listUpName={ "Bomb", "Arc", "Shield", "Laser", "Life", "Defense", "Missile", "Fire", "Lives", "Attack" };
	static readonly string[] listUpKey={ "UpNbBomb", "UpArc", "UpShield", "UpBigLaser", "UpLife", "UpDefense", "UpMissile", "UpShoot", "UpNbLife", "UpAttack" };
	static readonly string[] listDiffName={ "Easy", "Medium", "Hard" };

	static GameObject buildMenu(float mul) {
		GameObject go=new GameObject("Menu");
		MenuScript menu=go.AddComponent<MenuScript>();
		go.AddComponent<tk2dCameraAnchor>();
		menu.title=child(go, "Title", 0, 0, mul);
		sprite(menu.title, "Logo", 160, 410, mul);
		menu.mainMenu=buildMainMenu(go, mul);
		menu.optionsMenu=buildOptions(go, mul);
		PriceUpgradeInfoScript puis;
		menu.upgradeMenu=buildUpgradeMenu(go, menu, mul, out puis);
		menu.selectLevel=buildSelectLevel(go, menu, mul);
		menu.drarevioStore=buildStore(go, menu, puis, mul);
		menu.popup=buildPopup(go, menu, mul);
		return go;
	}

	// A button with its caption as a child text mesh named NAMELabel.
	static tk2dButton labelled(GameObject panel, string name, float x, float y, float mul, string key=null) {
		tk2dButton b=button(panel, name, x, y, mul);
		caption(b.gameObject, name+"Label", 0, 0, mul, key ?? name);
		return b;
	}

	// The bottom row: MainMenuScript spreads these along x by their collider widths.
	static GameObject rowButton(GameObject panel, string name, float mul) {
		GameObject b=button(panel, name, 160, 45, mul).gameObject;
		b.AddComponent<BoxCollider>().size=new Vector3(56*mul, 56*mul, 1);
		return b;
	}

	static GameObject buildMainMenu(GameObject go, float mul) {
		GameObject panel=child(go, "MainMenu", 0, 0, mul);
		MainMenuScript s=panel.AddComponent<MainMenuScript>();
		s.menu=go;
		s.btnEvolution=labelled(panel, "Evolution", 160, 270, mul).gameObject;
		s.btnSurvival=labelled(panel, "Survival", 160, 200, mul).gameObject;
		s.textSurvival=s.btnSurvival.transform.GetChild(0).GetComponent<tk2dTextMesh>();
		s.lockSurvie=sprite(panel, "SurvivalLock", 250, 200, mul).gameObject;
		s.btnMoreGames=labelled(panel, "MoreGames", 160, 130, mul).gameObject;
		s.btnNews=rowButton(panel, "News", mul);
		s.btnOptions=rowButton(panel, "Options", mul);
		s.btnShare=rowButton(panel, "Share", mul);
		s.btnFacebook=rowButton(panel, "Facebook", mul);
		s.btnOpenFeint=rowButton(panel, "OpenFeint", mul);
		s.btnGameCenter=rowButton(panel, "GameCenter", mul);
		return panel;
	}

	static GameObject toggle(GameObject panel, string name, float y, float mul, out GameObject check) {
		check=sprite(panel, name+"Check", 250, y, mul).gameObject;
		return labelled(panel, name, 120, y, mul).gameObject;
	}

	static GameObject buildOptions(GameObject go, float mul) {
		GameObject panel=child(go, "OptionsMenu", 320, 0, mul);
		OptionsScript s=panel.AddComponent<OptionsScript>();
		s.menu=go;
		caption(panel, "OptionsTitle", 160, 340, mul, "Options");
		s.btnSound=toggle(panel, "Sound", 270, mul, out s.checkSound);
		s.btnVibration=toggle(panel, "Vibration", 210, mul, out s.checkVibration);
		s.btnMove=toggle(panel, "Move", 150, mul, out s.checkMove);
		s.btnBack=labelled(panel, "Back", 160, 60, mul).gameObject;
		return panel;
	}

	static PriceUpgrade priceUp(int i, params int[] price) {
		PriceUpgrade p=new PriceUpgrade();
		p.type=(UpgradeType)i;
		p.price=new List<int>(price);
		return p;
	}

	static GameObject buildUpgradeMenu(GameObject go, MenuScript menu, float mul, out PriceUpgradeInfoScript puis) {
		GameObject panel=child(go, "UpgradeMenu", 0, -480, mul);
		UpgradeMenuScript s=panel.AddComponent<UpgradeMenuScript>();
		s.menuScript=menu;
		puis=panel.AddComponent<PriceUpgradeInfoScript>();
		for(int i=0;i<10;++i) {
			// The weapons (arc, big laser, missile, fire) cost more than the rest.
			bool weapon=i==1 || i==3 || i==6 || i==7;
			puis.listPriceValue[i]=weapon ? priceUp(i, 80, 200, 400) : priceUp(i, 50, 120, 250);
			puis.listPriceValueAndroid[i]=weapon ? priceUp(i, 80, 200, 400) : priceUp(i, 50, 120, 250);
		}
		puis.starByPack=new int[] { 500, 1500, 4000, 10000, 25000 };
		s.puis=puis;
		caption(panel, "UpgradeTitle", 110, 450, mul, "Upgrades");
		s.nbStarTxt=text(panel, "StarCount", 260, 450, mul, "X 0");
		for(int i=0;i<10;++i) {
			string n=listUpName[i];
			s.listUp[i]=button(panel, n+"Btn"+(i+1), 90+140*(i%2), 390-70*(i/2), mul);
			GameObject b=s.listUp[i].gameObject;
			s.listIcon[i]=sprite(b, n+"Icon", -35, 0, mul);
			s.listLevel[i]=text(b, n+"Level", 20, 12, mul, "");
			s.listPrice[i]=text(b, n+"Price", 20, -12, mul, "");
			s.listUpTitle[i]=caption(b, n+"Title", 0, 28, mul, listUpKey[i]);
			s.listUpTitle[i].color=new Color(1, 1, 1, 0);
		}
		s.drarevioBtn=button(panel, "Store", 40, 450, mul);
		s.helpBtn=labelled(panel, "Help", 50, 40, mul);
		s.backBtn=labelled(panel, "ShopBack", 160, 40, mul, "Back");
		s.nextBtn=labelled(panel, "Next", 270, 40, mul);
		return panel;
	}

	static GameObject buildSelectLevel(GameObject go, MenuScript menu, float mul) {
		GameObject panel=child(go, "SelectLevel", 0, -480, mul);
		SelectLevelScript s=panel.AddComponent<SelectLevelScript>();
		s.menuScript=menu;
		caption(panel, "SelectLevelTitle", 160, 450, mul, "SelectLevel");
		s.titleLevel=text(panel, "LevelNumber", 160, 410, mul, "01").gameObject;
		// The strip of level cards, 248 apart, slides under a centre point; a card's scale is its size.
		s.listBGLevel=child(child(panel, "Levels", 160, 300, mul), "Strip", 0, 0, mul);
		for(int i=0;i<10;++i) {
			s.listBG[i]=sprite(s.listBGLevel, "Card"+(i+1), 248*i, 0, mul).gameObject;
			s.listBG[i].transform.localScale=new Vector3(200*mul, 150*mul, 1);
			s.listCadenas[i]=sprite(s.listBGLevel, "CardLock"+(i+1), 248*i, 0, mul).gameObject;
			s.listNbStars[i]=text(s.listBGLevel, "BestStars"+(i+1), 248*i, -55, mul, "0").gameObject;
			s.listDiod[i]=button(panel, ""+(i+1), 34+28*i, 205, mul, true).gameObject;
		}
		for(int i=0;i<3;++i) {
			s.listDiff[i]=button(panel, listDiffName[i], 70+90*i, 145, mul, true).gameObject;
			caption(s.listDiff[i], listDiffName[i]+"Label", 0, 0, mul, listDiffName[i]);
			s.listDiffCadenas[i]=sprite(panel, listDiffName[i]+"Lock", 100+90*i, 145, mul).gameObject;
		}
		s.backBtn=labelled(panel, "LevelsBack", 80, 50, mul, "Back").gameObject;
		s.nextBtn=labelled(panel, "Start", 240, 50, mul).gameObject;
		return panel;
	}

	static GameObject buildStore(GameObject go, MenuScript menu, PriceUpgradeInfoScript puis, float mul) {
		GameObject panel=child(go, "StarStore", 0, -480, mul);
		DrarevioStoreScript s=panel.AddComponent<DrarevioStoreScript>();
		s.menuScript=menu;
		s.puis=puis;
		caption(panel, "StoreTitle", 160, 440, mul, "StarStore");
		for(int i=0;i<5;++i) {
			// Pack buttons end in "m0" … "m4", as DrarevioStoreScript parses them.
			s.listItem[i]=button(panel, "Item"+i, 160, 370-65*i, mul);
			s.listItemValue[i]=text(s.listItem[i].gameObject, "Item"+i+"Stars", 0, 0, mul, "");
		}
		s.back=labelled(panel, "StoreBack", 160, 40, mul, "Back");
		return panel;
	}

	static PopupScript buildPopup(GameObject go, MenuScript menu, float mul) {
		GameObject panel=child(go, "Popup", 0, 0, mul);
		PopupScript s=panel.AddComponent<PopupScript>();
		s.menu=menu;
		sprite(panel, "PopupFrame", 160, 240, mul);
		s.title=text(panel, "PopupTitle", 160, 330, mul, "");
		s.text=text(panel, "PopupText", 160, 280, mul, "");
		s.price=text(panel, "PopupPrice", 210, 190, mul, "");
		s.posAnimTuto=child(panel, "PopupPreview", 110, 190, mul);
		s.yesBtn=button(panel, "Yes", 100, 120, mul);
		s.noBtn=button(panel, "No", 220, 120, mul);
		s.okBtn=button(panel, "Ok", 160, 120, mul);
		s.yes=s.yesBtn.gameObject;
		s.no=s.noBtn.gameObject;
		s.ok=s.okBtn.gameObject;
		s.yesTxt=text(panel, "YesText", 100, 120, mul, "").gameObject;
		s.noTxt=text(panel, "NoText", 220, 120, mul, "").gameObject;
		s.okTxt=caption(panel, "OkText", 160, 120, mul, "Ok").gameObject;
		return s;
	}
}

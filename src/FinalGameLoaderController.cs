using UnityEngine;
using Factories;
using Controllers;

public class FinalGameLoaderController : BaseController
{
	void Start()
	{
		//Caso a ultima fase foi finalizada, gravar o status para proxima abertura do jogo
        GameFactory.Reload();
        // The first arrival marks the game finished, saves and syncs; later arrivals go straight
        // to GameMap.
        if (!GameState.Game.Finished)
        {
            GameState.Game.Finished = true;
            GameFactory.Save();
            GameState.AllowedSyncData = true;
            GameFactory.SyncData(null);
        }else
        {
            Application.LoadLevel("GameMap");	
        }
    }


}

/*
 * Holds the references to the game's individual views and switches the whole view object on or
 * off.
 */
using UnityEngine;

public class MVCView : MVCElement {
    public GameObject IngameplayView;
    public Transform canvas;
    public PlayerView playerView;
    public EnemyView enemyView;
    public RouletteView rouletteView;
    public GuardiansView guardiansView;
    public WorldView worldView;

    public void ActivateView() {
        gameObject.SetActive(true);
    }

    public void DeactivateView() {
        gameObject.SetActive(false);
    }
}

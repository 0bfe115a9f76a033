/*
 * Shows the bankruptcy panel once, when the player can neither afford the first raw material nor
 * earn money from stock, subassemblies or parked cars, and saves that it was shown. Start must run
 * before any money-change event, since the check uses data taken from the player there. NewGame,
 * run as a coroutine, closes panels, shows loading, waits one frame, resets the player, reloads
 * the active scene and loads player state.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class Bankruptcy : Singleton<Bankruptcy>
{
    private BankruptcyData data;

    // Start is called before the first frame update
    private void Start()
    {
        data = Player.Instance.bankruptcyData;

        EventManager.AddListener("moneyAmountChanged", OnMoneyAmountChanged);
    }
    
    public IEnumerator NewGame()
    {
        PanelManager.Instance.TryToClosePanel(Panel.Settings);
        PanelManager.Instance.TryToClosePanel(Panel.Bankruptcy);
        Loading.Instance.ShowSceneLoadingPanel();
        yield return null;
        Player.Instance.OnBankruptcy();
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Player.Instance.Load();
    }

    public void OnMoneyAmountChanged()
    {
        // All four must hold: panelWasShown stops the panel from reappearing on later money
        // changes, and moneyWillBeReset suppresses it while a money reset is pending.
        if (!data.panelWasShown && !IsThereEnoughMoneyToBuyRawMaterialOnFirstStand() &&
            !PlayerCanEarnMoney() && 
            !Player.Instance.moneyWillBeReset)
        {
            BankruptcyPanel.Instance.Show();
            data.panelWasShown = true;
            Player.Instance.SaveBankruptcy(data);
            Sounds.Instance.PlaySound(SoundName.Bankrupt);
        }
    }

    private bool IsThereAnyRawMaterial()
    {
        return Storehouse.Instance.rawMaterials.Values.ToList().Any(rawMaterial => rawMaterial.quantity > 0);
    }
    
    private bool IsThereAnySubassembly()
    {
        return Subassemblies.Instance.data.subassemblies.Count > 0;
    }
    
    private bool IsThereAnyParkingCar()
    {
        return Parking.Instance.parkingCars.Count > 0;
    }

    private bool PlayerCanEarnMoney()
    {
        return IsThereAnyRawMaterial() || IsThereAnySubassembly() || IsThereAnyParkingCar();
    }

    private bool IsThereEnoughMoneyToBuyRawMaterialOnFirstStand()
    {
        // Negative money fails outright; otherwise money is compared with the price of the first
        // storehouse entry, read through ulong into Big_Integer.
        return !Player.Instance.hasNegativeAmountOfMoney && Player.Instance.money >=
            (Big_Integer)System.Convert.ToUInt64(Storehouse.Instance.rawMaterials.Values.ToList()[0].GetPrice(false));
    }
}

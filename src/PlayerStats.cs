/// <summary>
/// Plain data holder with no limits: setters store any value, including negatives or health above
/// 100. Each PlayerControls creates its own in Start, so values are not shared.
/// </summary>
public class PlayerStats
{
    private float fear = 0;                 //VALUE OF PLAYER FEAR
    private float health = 100;             //VALUE OF PLAYER HEALTH
    private float stamina = 20;             //VALUE OF PLAYER STAMINA
    private float inventorySlots = 10;      //VALUE OF PLAYER INVENTORY SLOTS
    private float torchEnergy = 50f;        //VALUE OF PLAYER TORCH ENERGY
    
        
    public float Health
    {
        get
        {
            return health;      // GET VALUE OF PLAYER HEALTH   
        }
        set
        {
            health = value;     //SET VALUE OF PLAYER HEALTH
        }
    }

    public float Stamina
    {
        get
        {
            return stamina;     // GET VALUE OF PLAYER STAMINA
        }
        set
        {
            stamina = value;    //SET VALUE OF PLAYER STAMINA
        }
    }

    public float Fear
    {
        get
        {
            return fear;        // GET VALUE OF PLAYER FEAR
        }
        set
        {
            fear = value;       //SET VALUE OF PLAYER FEAR
        }
    }

    public float InventorySlots
    {
        get
        {
            return inventorySlots;      // GET VALUE OF INVENTORY SLOTS
        }
        set
        {
            inventorySlots = value;     // SET VALUE OF INVENTORY SLOTS
        }
    }
    public float TorchEnergy
    {
        get
        {
            return torchEnergy;
        }
        set
        {
            torchEnergy = value;
        }
    }
}

/// <summary>
/// Holds the platform services; connects the game services at start-up unless the player disabled them.
/// </summary>
public class PrivevioServices : GlobalBehaviour<PrivevioServices>, IGlobal
{
   public bool Inited { get; set; }

   public PrivevioGameServices GameServicesRef { get; private set; }

   void Awake()
   {
      InitInstance();
   }

   protected override void InitSelf()
   {
      base.InitSelf();
      GameServicesRef = new PrivevioGameServices();
   }

   void Start()
   {
      if (!PrivevioGameServices.Disabled && !GameServicesRef.IsConnected)
      {
         GameServicesRef.Connect();
      }
   }
}

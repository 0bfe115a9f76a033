/*
 * Bundles game time, production, storehouse and merchant data into one object.
 */
using System;

public class DataFromFile
{
    public DateTime gameTime = DateTime.UtcNow;
    
    public ProductionControllerData productionController;
    
    public StorehouseData storehouse;
    
    public MerchantData merchant;
}

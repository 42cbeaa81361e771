/// <summary>
/// Holds the data of the purchasable IAP products.
/// </summary>
public class menus_iap_script_purchasable_data
{
    // product data
    public powerup_product[] product_data = new powerup_product[]
    {
        new powerup_product("com.melnetro.superkidcannon.lives", game_data_manager.power_ups.LIFE, 5, "$0.99"),
        new powerup_product("com.melnetro.superkidcannon.bullseye", game_data_manager.power_ups.AUTO_PILOT, 3, "$0.99"),
        new powerup_product("com.melnetro.superkidcannon.magnet", game_data_manager.power_ups.MAGNET, 3, "$0.99"),
        new powerup_product("com.melnetro.superkidcannon.bomb", game_data_manager.power_ups.BOMB, 3, "$0.99"),
        new powerup_product("com.melnetro.superkidcannon.bomb", game_data_manager.power_ups.DISCO, 3, "$0.99")
    };
    
    /// <summary>
    /// Describes one purchasable powerup pack: its store id, the powerup it grants and how many
    /// units each purchase gives.
    /// </summary>
    public class powerup_product
    {
        public string id1;
        /// <summary>
        /// Neither constructor sets name or description, so they stay null until assigned.
        /// </summary>
        public string name { set; get; }
        public string description { set; get; }
        public string price { set; get; }

        public game_data_manager.power_ups powerup;

        /// <summary>
        /// Units granted per purchase: 5 for the LIFE product and 3 for every other entry in the
        /// table.
        /// </summary>
        public int amount_per_sale;

        /// <summary>
        /// This overload leaves price null, while the table above always uses the four-argument
        /// form with a display price such as "$0.99".
        /// </summary>
        public powerup_product(string new_id1, game_data_manager.power_ups new_powerup, int new_amount)
        {
            id1 = new_id1;
            powerup = new_powerup;
            amount_per_sale = new_amount;
        }

        public powerup_product(string new_id1, game_data_manager.power_ups new_powerup, int new_amount, string new_price)
        {
            id1 = new_id1;
            powerup = new_powerup;
            amount_per_sale = new_amount;
            price = new_price;
        }
    }
}

/*
 * Wraps the Unibiller purchase system. It routes its purchase and restore events through static
 * handlers to the instance held by game_manager, and those handlers forward them to
 * caller-supplied Action callbacks. The state field gates purchases and restores until the biller
 * reports ready. On a successful initialisation or restore, the code scans the skin and power-up
 * purchase counts and grants the matching items through game_manager.
 */
using UnityEngine;
using System;

public class common_script_iap_manager
{
	public delegate void m_iap_delegate( PurchasableItem item_purchased );

	/// <summary>
	/// The state starts at CRITICAL_ERROR, so any purchase or restore attempted before
	/// onBillerReady fires fails at once through the fail callbacks.
	/// </summary>
	public common_script_iap_manager()
	{
		m_iap_system_state = UnibillState.CRITICAL_ERROR;

		// These handlers are static and reach game_manager.iap_manager_script, so that field must
		// point at a live manager before any event arrives.
		Unibiller.onBillerReady += iap_initialized;
		Unibiller.onPurchaseComplete += static_successful_purchase;
		Unibiller.onPurchaseCancelled += static_cancel_purchase;
		Unibiller.onPurchaseFailed += static_fail_purchase;
		Unibiller.onTransactionsRestored += static_transactions_restored;
		
		Unibiller.Initialise();
	}

	public Action<PurchasableItem> m_purchase_success
	{
		get;
		set;
	}

	public Action<PurchasableItem> m_purchase_cancel
	{
		get;
		set;
	}

	public Action<PurchasableItem> m_purchase_fail
	{
		get;
		set;
	}
	
	public Action m_restore_transactions_success
	{
		get;
		set;
	}
	
	public Action m_restore_transactions_fail
	{
		get;
		set;
	}
	
	public Action m_restore_transactions_none
	{
		get;
		set;
	}

	public UnibillState m_iap_system_state
	{
		get;
		set;
	}
	
	/// <summary>
	/// Clears only the three purchase callbacks; the restore callbacks stay set.
	/// </summary>
	public void reset_purchase_actions()
	{
		m_purchase_success = null;
		m_purchase_cancel = null;
		m_purchase_fail = null;
	}

	/// <summary>
	/// Uses the store's item name when one is available, otherwise the locale power-up name at
	/// default_item_index (0 unless given).
	/// </summary>
	public string get_name( string item_id, int default_item_index = 0 )
	{
		PurchasableItem item = Unibiller.GetPurchasableItemById( item_id );

		if( item != null && item.name != null )
		{
			return item.name;
		}
		return locale.POWERUP_NAMES[ default_item_index ];
	}

	/// <summary>
	/// Prefers the localised description, then the plain description, then the locale short
	/// description at default_item_index.
	/// </summary>
	public string get_description( string item_id, int default_item_index = 0 )
	{
		PurchasableItem item = Unibiller.GetPurchasableItemById( item_id );

		if( item != null && item.localizedDescription != null )
		{
			return item.localizedDescription;
		}
		else if( item != null && item.description != null )
		{
			return item.description;
		}
		return locale.POWERUP_SHORT_DESCRIPTIONS[ default_item_index ];
	}

	/// <summary>
	/// Returns the localised price string when present. Otherwise it formats the numeric price,
	/// bare on devices whose model matches the checked prefix and with a "$" prefix elsewhere. An
	/// unknown item gives the fixed "$0.99".
	/// </summary>
	public string get_price( string item_id )
	{
		PurchasableItem item = Unibiller.GetPurchasableItemById( item_id );

		if( item != null && item.localizedPriceString != null )
		{
			return item.localizedPriceString;
		}
		else
		{
            if ( item != null )
            {
                if (SystemInfo.deviceModel.StartsWith("Amazon") )
                {
                    return item.localizedPrice.ToString();
                }
                else
                {
                    return "$" + item.localizedPrice.ToString();
                }
            }
            return "$0.99";
		}
	}

	public void initiate_purchase( string item_to_purchase )
	{
         debug_velvevio.log("IAP: Trying to purchase a " + item_to_purchase );
        
		//this should prevent users from trying to purchase when the system is not ready
		if( ( m_iap_system_state == UnibillState.CRITICAL_ERROR ) )
		{
			fail_purchase( null ); //fail callback
			return;
		}

		Unibiller.initiatePurchase( item_to_purchase );
	}

	public void restore_transactions()
	{
		if( m_iap_system_state != UnibillState.CRITICAL_ERROR )
		{
			Unibiller.restoreTransactions();
		}
		else
		{
			if( m_restore_transactions_fail != null ) { m_restore_transactions_fail(); }
		}
	}

	//on iap init
	private void iap_initialized( UnibillState result )
	{
        debug_velvevio.log( "IAP: Initialized with status " + result.ToString() );
        m_iap_system_state = result;
		if ( m_iap_system_state == UnibillState.SUCCESS_WITH_ERRORS || m_iap_system_state == UnibillState.CRITICAL_ERROR )
		{
			foreach( var error in Unibiller.Errors )
			{
				debug_velvevio.log( "-    " + error.ToString() );
			}
		}

		if( m_iap_system_state != UnibillState.CRITICAL_ERROR )
		{
			check_for_interrupted_purchases();
		}
	}
	
	/// <summary>
	/// The transaction list is cleared only when a success callback is set; with no callback, the
	/// purchase is neither handled nor cleared.
	/// </summary>
	public void successful_purchase( PurchasableItem item_purchased )
	{
        debug_velvevio.log("IAP: Purchase successful!");
		
		if( m_purchase_success != null )
		{
			m_purchase_success( item_purchased );

			Unibiller.clearTransactions();
		}
	}
	
	public void cancel_purchase( PurchasableItem item_purchased )
	{
        debug_velvevio.log("IAP: Purchase Canceled!");
		
		if( m_purchase_cancel != null )
		{
			m_purchase_cancel( item_purchased );
		}
	}
	
	public void fail_purchase( PurchasableItem item_purchased )
	{
        if(Unibiller.Errors != null && Unibiller.Errors.Length > 0)
            debug_velvevio.log(Unibiller.Errors[0].ToString(), false, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_IAP);

		if( m_purchase_fail != null )
		{
			m_purchase_fail( item_purchased );
		}
	}
	
	/// <summary>
	/// On success, this checks skin slots 1 to 9 and grants each skin whose purchase count is
	/// positive. It saves user data and calls the success callback only if at least one skin was
	/// granted, otherwise the none callback.
	/// </summary>
	public void transactions_restored( bool successful )
	{
		if( successful == true )
		{
			debug_velvevio.log("IAP: Transactions restored!");

			bool transactions_actually_restored = false;

			//automatically go through the purchase processes
			for( int i = 1; i < 10; i++ )
			{
				if( Unibiller.GetPurchaseCount( constants.IAP_SKINS[i] ) > 0 )
				{
					debug_velvevio.log( "Restored a " + locale.SKIN_NAMES[i]);
					game_manager.add_skin( (constants.skins)i );
					transactions_actually_restored = true;
				}
			}

			if( transactions_actually_restored )
			{
				if( m_restore_transactions_success != null ) { m_restore_transactions_success(); }
				
				game_manager.save_user_data();
			}
			else
			{
				if( m_restore_transactions_none != null ) { m_restore_transactions_none(); }
			}

		}
		else
		{
            debug_velvevio.log("Transactions not restored!", false, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_IAP);

			if( m_restore_transactions_fail != null ) { m_restore_transactions_fail(); }
		}
	}

	//this will be invoked in iap_initialized, so a IAP manager script must be present on scene load
	private void check_for_interrupted_purchases()
	{
		//automatically go through the restoration--folks bought stuff but app crashed
		for( int i = 1; i < 10; i++ )
		{
			if( Unibiller.GetPurchaseCount( constants.IAP_SKINS[i] ) > 0 )
			{
                debug_velvevio.log("Interrupted purchase, restored a " + locale.SKIN_NAMES[i]);
				game_manager.add_skin( (constants.skins)i );
			}
		}
		for( int i = 0; i < 4; i++ )
		{
			if( Unibiller.GetPurchaseCount( constants.IAP_POWERUPS[i] ) > 0 )
			{
				game_manager.add_power_ups( (game_data_manager.power_ups)i, 3 );
			}
		}
	}

	//thirty one's version of the static callbacks
	private static void static_successful_purchase( PurchasableItem item_purchased )
	{
		game_manager.iap_manager_script.successful_purchase( item_purchased );
	}
	
	private static void static_cancel_purchase( PurchasableItem item_purchased )
	{
		game_manager.iap_manager_script.cancel_purchase( item_purchased );
	}
	
	private static void static_fail_purchase( PurchasableItem item_purchased )
	{
		game_manager.iap_manager_script.fail_purchase( item_purchased );
	}
	
	private static void static_transactions_restored( bool successful )
	{
		game_manager.iap_manager_script.transactions_restored( successful );
	}
}

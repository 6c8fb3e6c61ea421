    /*
     * Maps integer type codes for tiles, skills, mods, enemies and instant-use items to sprite
     * ids, colors, purchase and usage costs, power values, display text and level-unlock rewards.
     * Each method switches on an int compared against enum casts and falls back to a fixed default
     * when nothing matches. Several methods call each other: tile codes of 101 or more are turned
     * into skill codes by subtracting 101, some skills and mods borrow tile sprites or colors, and
     * instant-use items borrow from both tiles and skills. Sprite ids come from name lookups on
     * thePlayerScript.moneySprite, level-dependent costs and powers read the player's current
     * skill or mod level from thePlayerScript, and instant-item values also read theHudScript and
     * theOpponentScript. The class declares no fields of its own, so apart from the random color
     * fallback, results depend only on the arguments and the current state of those inherited
     * references.
     */
    using UnityEngine;

	public class MiscFunctionsScript_DR : BaseObjectScript 
	{
		public MiscFunctionsScript_DR()
		{
		}
		
		/// <summary>
		/// Returns the sprite id for a board tile code, or -1 when the code is below 101 and
		/// matches no case. Basic tile kinds are looked up by sprite name, the four powerup tile
		/// kinds borrow their skill's sprite, and codes from 101 up are forwarded to
		/// GetSpriteIDForSkillType after subtracting 101.
		/// </summary>
		public int GetSpriteIDForTileType(int theType)
		{
			// -1 is the result for any unmatched code below 101, including negative codes and
			// codes between the last tile enum value and 100.
			int retVal = -1;
			
			switch(theType)
			{
				case (int)tileTypeEnum.MISSILE:	// Damage
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("missile_turn1");
					break;
				case (int)tileTypeEnum.HEALTH:	// Health
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("health_turn1");
					break;
				case (int)tileTypeEnum.DEFENSE:	// Radar
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("radardish_turn1");
					break;
				case (int)tileTypeEnum.MONEY:	// Money
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("money_turn1");
					break;
				case (int)tileTypeEnum.POWER_TOKEN:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("crosshairs");
					break;
				case (int)tileTypeEnum.DOUBLER:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("hyphen");	
					break;
					
				case (int)tileTypeEnum.CLUB:	// Clubs Suit
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("club_turn1");
					break;
				case (int)tileTypeEnum.DIAMOND:	// Diamonds Suit
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("diamond_turn1");
					break;
				case (int)tileTypeEnum.HEART:	// Hearts Suit
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("heart_turn1");	
					break;
				case (int)tileTypeEnum.SPADE:	// Spades Suit
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("spade_turn1");	
					break;
				case (int)tileTypeEnum.X_TILE:	// X icon
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("X_turn1");	
					break;
				case (int)tileTypeEnum.O_TILE:	// O Icon
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("O_turn1");	
					break;
                // Powerup tiles show the icon of the skill they trigger, so changing a skill's
                // sprite in GetSpriteIDForSkillType also changes these tiles.
                case (int)tileTypeEnum.POWERUP_BIOHAZARD:
                    retVal = GetSpriteIDForSkillType((int)skillTypeEnum.BIOHAZARD);
                    break;
                case (int)tileTypeEnum.POWERUP_BOMBER:
                    retVal = GetSpriteIDForSkillType((int)skillTypeEnum.DIRECT_DAMAGE_BOMBER);
                    break;
                case (int)tileTypeEnum.POWERUP_DESTROY_3_X_3:
                    retVal = GetSpriteIDForSkillType((int)skillTypeEnum.DESTROY_3_X_3);
                    break;
                case (int)tileTypeEnum.POWERUP_DESTROY_ROW:
                    retVal = GetSpriteIDForSkillType((int)skillTypeEnum.DESTROY_ROW);
                    break;
			
				default:
					// Codes of 101 or more carry a skill type offset by 101; for example 105
					// becomes skill type 4. If the resulting skill type has no case,
					// GetSpriteIDForSkillType returns -1 as well.
					if(theType >= 101)
						retVal = GetSpriteIDForSkillType(theType-101);
				
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the sprite id for a skill type, or -1 when no case matches. The four collect
		/// skills reuse the matching tile sprite through GetSpriteIDForTileType; the tile cases
		/// they pass are direct name lookups, so the two methods never call each other in a loop.
		/// </summary>
		public int GetSpriteIDForSkillType(int theType)
		{
			int retVal = -1;
				
			switch(theType)
			{
				case (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER:	// Bomber
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("Bomber");
					break;
				// Missile, health, radar and money collect skills show the same icon as the tile
				// kind they collect, so a tile sprite change carries over here.
				case (int)skillTypeEnum.COLLECT_MISSILE_TILES:	// Missile Extraction
					retVal = GetSpriteIDForTileType((int)tileTypeEnum.MISSILE);
					break;
				case (int)skillTypeEnum.COLLECT_HEALTH_TILES:	// Health Extraction
					retVal = GetSpriteIDForTileType((int)tileTypeEnum.HEALTH);
					break;
				case (int)skillTypeEnum.COLLECT_DEFENSE_TILES:	// Radar Boost
					retVal = GetSpriteIDForTileType((int)tileTypeEnum.DEFENSE);
					break;
				case (int)skillTypeEnum.COLLECT_MONEY_TILES:	// Money Funnel
					retVal = GetSpriteIDForTileType((int)tileTypeEnum.MONEY);
					break;
				case (int)skillTypeEnum.DESTROY_3_X_3:	// Grenade
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("grenade");
					break;
				case (int)skillTypeEnum.PEACE:	// Peace
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("peace");
					break;
				case (int)skillTypeEnum.DESTROY_ROW:	// Tank
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("tank");
					break;
				case (int)skillTypeEnum.RADAR_TO_HEALTH:	// Radar To Health
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("sub");
					break;
				// Money To Missiles and Random Missiles share one sprite name, so the two are told
				// apart only by their color or text.
				case (int)skillTypeEnum.MONEY_TO_MISSILE: // Money To Missiles
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("radioactive_1");
					break;
                case (int)skillTypeEnum.RANDOM_MISSILES:
                    retVal = thePlayerScript.moneySprite.GetSpriteIdByName("radioactive_1");
                    break;
				case (int)skillTypeEnum.BIOHAZARD: // Biological Warfare
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("biohazard");	
					break;
				case (int)skillTypeEnum.CLEAR_ALL_TILES:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("nuke_1");	
					break;
				// LOCKED and NONE have their own placeholder icons, so menus can show an empty or
				// locked slot without treating it as an unknown type.
				case (int)skillTypeEnum.LOCKED:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("lock");	
					break;
				case (int)skillTypeEnum.NONE:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("hyphen");	
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the same sprite id for every lifetime value passed in.
		/// </summary>
		public int GetSpriteIDForPowerTokenFx(int lifetime)
		{
			return 17;
		}
		
		/// <summary>
		/// Returns the sprite id for a mod type, or -1 when no case matches. MONEY_PER_TURN borrows
		/// the money tile sprite, and several mods reuse the suit, heart and O tile sprite names as
		/// their icons.
		/// </summary>
		public int GetSpriteIDForModType(int theType)
		{
			int retVal = -1;
				
			switch(theType)
			{
				case (int)modTypeEnum.BONUS_TILES:	// Devilish bonus
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("wings");
					break;
				case (int)modTypeEnum.BASE_CHAIN_VALUE:	// Base chain
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("floppy_disk");
					break;
				case (int)modTypeEnum.MONEY_PER_TURN:	// Funding
					retVal = GetSpriteIDForTileType((int)tileTypeEnum.MONEY);
					break;
				case (int)modTypeEnum.TACTICS_COST:	// Recharge
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("spade_turn1");
					break;
				case (int)modTypeEnum.MAX_HEALTH:	// Revive
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("heart_turn1");
					break;
				case (int)modTypeEnum.ENEMY_STARTS_WEAKENED:	// Defense
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("shield_1");
					break;
				case (int)modTypeEnum.XP_PER_TURN:	// Recon
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("radio_tower");
					break;
				case (int)modTypeEnum.BASE_TILE_DAMAGE:	// Power
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("club_turn1");
					break;
				case (int)modTypeEnum.MONEY_INSTEAD_OF_HEALTH:	// Healthy Bonus
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("diamond_turn1");
					break;
				case (int)modTypeEnum.SPAWN_POWERUP:	// Momentum
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("lightning");
					break;
				case (int)modTypeEnum.BONUS_CREDITS:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("star_1");
					break;
				case (int)modTypeEnum.HOARDING:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("O_turn1");
					break;				
				case (int)modTypeEnum.LOCKED:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("lock");	
					break;
				case (int)modTypeEnum.NONE:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("hyphen");	
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the portrait sprite id for an enemy number. Any number without a case, including
		/// negative numbers, falls back to the same portrait as TUTORIAL, so this method never
		/// returns -1 from its own defaults.
		/// </summary>
		public int GetSpriteIDForEnemyType(int enemyNum)
		{
			int retVal = -1;
			
			switch(enemyNum)
			{
				case (int)enemyEnum.TUTORIAL:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("falken_normal");
					break;
				case (int)enemyEnum.ONE:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("david_normal");
					break;
				case (int)enemyEnum.TWO:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("jennifer_normal");	
					break;
				case (int)enemyEnum.THREE:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("richter_normal");	
					break;
				case (int)enemyEnum.FOUR:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("nigan_normal");	
					break;
				case (int)enemyEnum.FIVE:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("McKittrick_normal");	
					break;
				// Enemy SIX uses the same portrait name as enemy ONE.
				case (int)enemyEnum.SIX:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("david_normal");
					break;
				default:
					retVal = thePlayerScript.moneySprite.GetSpriteIdByName("falken_normal");
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the tint color for a tile code, starting from white. Powerup tiles are cyan,
		/// codes of 101 or more use the skill color for code minus 101, and any other unmatched
		/// code takes the color of a randomly chosen tile type.
		/// </summary>
		public Color GetColorForTileType(int theType)
		{
			Color retVal = Color.white;
			
			switch(theType)
			{
				case (int)tileTypeEnum.POWER_TOKEN: // Red and Blue
					// Unity's three-argument Color constructor sets alpha to 1, so this matches
					// the four-argument colors below in opacity.
					retVal = new Color(1.0f, 0.0f, 0.4f);
					break;
				case (int)tileTypeEnum.DEFENSE:	// Blue - Radar
					retVal = new Color(0.05f, 0.25f, 1f, 1f);
					break;
				case (int)tileTypeEnum.HEALTH:	// Green - Health
					retVal = new Color(0f, 1f, 0.05f, 1f);
					break;
				case (int)tileTypeEnum.MISSILE:	// Red - Attack
					retVal = new Color(1f, 0f, 0f, 1f);
					break;
				case (int)tileTypeEnum.MONEY: // Yellow - $$$
					retVal = new Color(0.98f, 0.98f, 0f, 1f);
					break;
				case (int)tileTypeEnum.DOUBLER: // White
					retVal = new Color(1f, 1f, 1f, 1f);
					break;
			
				case (int)tileTypeEnum.CLUB:	// Club Suit - Blue
					retVal = new Color(0.25f, 0.75f, 1f, 1f);
					break;
				case (int)tileTypeEnum.DIAMOND:	// Diamond Suit - Orange
					retVal = new Color(1f, 0.6f, 0.1f, 1f);
					break;
				case (int)tileTypeEnum.HEART:	// Hearts Suit - Red
					retVal = new Color(1f, 0.0f, 0.0f, 1f);	
					break;
				case (int)tileTypeEnum.SPADE:	// Spades Suit - Green
					retVal = new Color(0.35f, 1f, 0.5f, 1f);
					break;
				case (int)tileTypeEnum.X_TILE:	// X icon - Orange
					retVal = new Color(1f, 0.5f, 0f, 1f);	
					break;
				case (int)tileTypeEnum.O_TILE:	// O Icon - Blue
					retVal = new Color(0f, 0.5f, 1f, 1f);
					break;
                // All four powerup tile kinds share cyan, unlike their sprites, which differ by
                // skill.
                case (int)tileTypeEnum.POWERUP_BIOHAZARD:
                    retVal = Color.cyan;
                    break;
                case (int)tileTypeEnum.POWERUP_BOMBER:
                    retVal = Color.cyan;
                    break;
                case (int)tileTypeEnum.POWERUP_DESTROY_3_X_3:
                    retVal = Color.cyan;
                    break;
                case (int)tileTypeEnum.POWERUP_DESTROY_ROW:
                    retVal = Color.cyan;
                    break;
				
				default:
					// Same 101 offset as in GetSpriteIDForTileType; for example 110 gives the
					// color of skill type 9.
					if(theType >= 101)
					{
						retVal = GetColorForSkillType(theType-101);
					}
					else
					{
						// The int overload of Random.Range excludes its upper bound, so randType
						// is 1, 2, 3 or 4, and an unknown code can get a different color on each
						// call.
						int randType = UnityEngine.Random.Range(1, 5);
						retVal = GetColorForTileType(randType);
					}
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the tint color for a skill type, starting from white. Skills that act on one
		/// tile kind borrow that tile's color from GetColorForTileType; the rest use fixed Unity
		/// colors or literals.
		/// </summary>
		public Color GetColorForSkillType(int theType)
		{
			Color retVal = Color.white;
				
			switch(theType)
			{
				// Bomber shares the missile tile's red, like Missile Extraction, Money To Missiles
				// and Random Missiles below.
				case (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER:	// Bomber
					retVal = GetColorForTileType((int)tileTypeEnum.MISSILE);
					break;
				case (int)skillTypeEnum.COLLECT_HEALTH_TILES: // Health Extraction
					retVal = GetColorForTileType((int)tileTypeEnum.HEALTH);
					break;
				case (int)skillTypeEnum.COLLECT_MISSILE_TILES:	// Missile Extraction
					retVal = GetColorForTileType((int)tileTypeEnum.MISSILE);
					break;
				case (int)skillTypeEnum.COLLECT_DEFENSE_TILES:	// Radar Boost
					retVal = GetColorForTileType((int)tileTypeEnum.DEFENSE);
					break;
				case (int)skillTypeEnum.COLLECT_MONEY_TILES:	// Money Funnel
					retVal = GetColorForTileType((int)tileTypeEnum.MONEY);
					break;
				case (int)skillTypeEnum.PEACE:	// Peace
					retVal = new Color(0f, 1f, 0.8f, 1f);
					break;
				// Grenade and Tank use the same orange-yellow; GetColorForModType also reaches
				// this value for SPAWN_POWERUP by asking for DESTROY_ROW.
				case (int)skillTypeEnum.DESTROY_3_X_3:	// Grenade
					retVal = new Color(1f, 0.75f, 0.2f);	
					break;
				case (int)skillTypeEnum.DESTROY_ROW:	// Tank
					retVal = new Color(1f, 0.75f, 0.2f);
					break;
				case (int)skillTypeEnum.RADAR_TO_HEALTH:	// Radar To Health
					retVal = GetColorForTileType((int)tileTypeEnum.HEALTH);	
					break;
				case (int)skillTypeEnum.MONEY_TO_MISSILE:	// Money To Missiles
					retVal = GetColorForTileType((int)tileTypeEnum.MISSILE);
					break;
                case (int)skillTypeEnum.RANDOM_MISSILES:
                    retVal = GetColorForTileType((int)tileTypeEnum.MISSILE);
                    break;
				case (int)skillTypeEnum.BIOHAZARD:	// Biological Warfare
					retVal = Color.magenta;
					break;	
				// Board Nuker borrows the radar tile's blue rather than a color of its own.
				case (int)skillTypeEnum.CLEAR_ALL_TILES:
					retVal = GetColorForTileType((int)tileTypeEnum.DEFENSE);
					break;	
				case (int)skillTypeEnum.NONE:
					retVal = Color.grey;
					break;
				
				// Any skill type without a case, LOCKED included, keeps white and logs a warning
				// with the offending number.
				default:
					Debug.LogWarning("GetColorForSkillType() : Bad color for type " + theType);
					break;
			}
			
			return retVal;
		}
		
		
		/// <summary>
		/// Returns the tint color for a mod type, starting from white. Some mods use Unity's named
		/// colors, some literals, and some forward to tile or skill colors, so a change to those
		/// colors also recolors the mods that borrow them.
		/// </summary>
		public Color GetColorForModType(int theType)
		{
			Color retVal = Color.white;
			switch(theType)
			{
				case (int)modTypeEnum.BONUS_TILES:	// Devilish bonus
					retVal = Color.magenta;
					break;	
				case (int)modTypeEnum.BASE_CHAIN_VALUE:	// Base chain
					retVal = Color.cyan;
					break;
				case (int)modTypeEnum.MONEY_PER_TURN:	// Funding - Yellow
					retVal = GetColorForTileType((int)tileTypeEnum.MONEY);
					break;	
				case (int)modTypeEnum.TACTICS_COST:	// Recharge - Blue
					retVal = new Color(0.3f, 0.7f, 1f);
					break;
				case (int)modTypeEnum.MAX_HEALTH:	// Revive - Green
					retVal = GetColorForTileType((int)tileTypeEnum.HEALTH);
					break;	
				case (int)modTypeEnum.ENEMY_STARTS_WEAKENED:	// Defense
					// Shield takes the POWER_TOKEN tile color, the (1, 0, 0.4) pink-red set in
					// GetColorForTileType.
					retVal = GetColorForTileType((int)tileTypeEnum.POWER_TOKEN);
					break;	
				case (int)modTypeEnum.XP_PER_TURN:	// Recon - Blue
					retVal = GetColorForTileType((int)tileTypeEnum.DEFENSE);
					break;	
				case (int)modTypeEnum.BASE_TILE_DAMAGE:	// Power - Red
					retVal = Color.red;
					break;	
				case (int)modTypeEnum.MONEY_INSTEAD_OF_HEALTH:	// Healthy Bonus - Purple
					retVal = new Color(0.4f, 0.2f, 0.8f);
					break;	
				// Resolves through GetColorForSkillType to the Tank color (1, 0.75, 0.2).
				case (int)modTypeEnum.SPAWN_POWERUP:	// Momentum
					retVal = GetColorForSkillType((int)skillTypeEnum.DESTROY_ROW);
					break;	
				case (int)modTypeEnum.BONUS_CREDITS:	// The Startup Kit
					retVal = new Color(0.4f, 0.2f, 0.8f);
					break;	
				// POWERUP_DESTROY_ROW has an explicit cyan case in GetColorForTileType, so
				// Hoarding is cyan.
				case (int)modTypeEnum.HOARDING:
					retVal = GetColorForTileType((int)tileTypeEnum.POWERUP_DESTROY_ROW);
					break;	
				// NONE is black here, whereas the NONE skill color is grey.
				case (int)modTypeEnum.NONE:
					retVal = Color.black;
					break;	
				
				// Any other mod type, including LOCKED, keeps white and logs a warning.
				default:
					Debug.LogWarning("GetColorForSkillType() : Bad color for type " + theType);
					break;
			}
			return retVal;
		}
		
		/// <summary>
		/// Returns the price for buying a mod, keyed only by the player's current level of that mod
		/// from thePlayerScript.GetModLevel. All twelve listed mod types share one price table; any
		/// other type, such as NONE or LOCKED, costs 999.
		/// </summary>
		public int GetModPurchaseCost(int type)
		{
			// 999 is returned for any mod type not in the case list below.
			int retVal = 999;
			int currLevel = thePlayerScript.GetModLevel(type);
			
			switch(type)
			{
				case (int)modTypeEnum.BONUS_TILES: // devilish bonus
				case (int)modTypeEnum.BASE_CHAIN_VALUE: // base chain
				case (int)modTypeEnum.MONEY_PER_TURN: // funding
				case (int)modTypeEnum.TACTICS_COST: // reacharge
				case (int)modTypeEnum.MAX_HEALTH: // wellness recharge
				case (int)modTypeEnum.ENEMY_STARTS_WEAKENED: // defense
				case (int)modTypeEnum.XP_PER_TURN: // recon
				case (int)modTypeEnum.BASE_TILE_DAMAGE: // power
				case (int)modTypeEnum.MONEY_INSTEAD_OF_HEALTH: // healthy bonus
				case (int)modTypeEnum.SPAWN_POWERUP: // momentum (powerups)
				case (int)modTypeEnum.BONUS_CREDITS: // encouragement
				case (int)modTypeEnum.HOARDING: // encouragement 2.0
					// Level 0 costs 1000, then the price restarts at 250 for level 1 and climbs to
					// 2500 at level 8; for example a mod at level 3 costs 500.
					switch(currLevel)
					{
						case 0:
							retVal = 1000;
							break;
						case 1:
							retVal = 250;
							break;
						case 2:
							retVal = 350;
							break;
						case 3:
							retVal = 500;
							break;
						case 4:
							retVal = 650;
							break;
						case 5:
							retVal = 800;
							break;
						case 6:
							retVal = 1000;
							break;
						case 7:
							retVal = 1500;
							break;
						case 8:
							retVal = 2500;
							break;			
						// Levels 9 and above, and negative levels, all cost 1000, the same as
						// level 0 and level 6.
						default:
							retVal = 1000;
							break;
					}
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the price for buying a skill, keyed by the player's current level of that skill
		/// from thePlayerScript.GetSkillLevel. Missile Extraction has its own table; the other
		/// twelve listed skills share the same table as mods; any other type costs 999.
		/// </summary>
		public int GetSkillPurchaseCost(int type)
		{
			int retVal = 999;
			int currLevel = thePlayerScript.GetSkillLevel(type);
			switch(type)
			{
				// Missile Extraction differs from the shared table only at levels 1 and 2, costing
				// 150 and 200 instead of 250 and 350.
				case (int)skillTypeEnum.COLLECT_MISSILE_TILES: // missile extraction
					switch(currLevel)
					{
						case 0:
							retVal = 1000;
							break;
						case 1:
							retVal = 150;
							break;
						case 2:
							retVal = 200;
							break;
						case 3:
							retVal = 500;
							break;
						case 4:
							retVal = 650;
							break;
						case 5:
							retVal = 800;
							break;
						case 6:
							retVal = 1000;
							break;
						case 7:
							retVal = 1500;
							break;
						case 8:
							retVal = 2500;
							break;
						default:
							retVal = 1000;
							break;
					}
					break;
				
				case (int)skillTypeEnum.PEACE: // peace
				case (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER: // bomb
				case (int)skillTypeEnum.COLLECT_HEALTH_TILES: // health extraction
				case (int)skillTypeEnum.COLLECT_DEFENSE_TILES: // radar boost
				case (int)skillTypeEnum.COLLECT_MONEY_TILES: // money funnel
				case (int)skillTypeEnum.DESTROY_3_X_3: // grenade
				case (int)skillTypeEnum.DESTROY_ROW: // tank
				case (int)skillTypeEnum.RADAR_TO_HEALTH: // radar to health
				case (int)skillTypeEnum.MONEY_TO_MISSILE: // money to missiles
				case (int)skillTypeEnum.BIOHAZARD: // biological warfare
				case (int)skillTypeEnum.CLEAR_ALL_TILES: // nuke it
				case (int)skillTypeEnum.RANDOM_MISSILES:
					// Same values as the mod price table: level 0 costs 1000, levels 1 to 8 run
					// from 250 to 2500, and any other level costs 1000.
					switch(currLevel)
					{
						case 0:
							retVal = 1000;
							break;
						case 1:
							retVal = 250;
							break;
						case 2:
							retVal = 350;
							break;
						case 3:
							retVal = 500;
							break;
						case 4:
							retVal = 650;
							break;
						case 5:
							retVal = 800;
							break;
						case 6:
							retVal = 1000;
							break;
						case 7:
							retVal = 1500;
							break;
						case 8:
							retVal = 2500;
							break;
						default:
							retVal = 1000;
							break;
					}
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the cost to use a skill right now. The base cost comes from
		/// GetBaseSkillUsageCost at the player's current skill level, and it is reduced only when
		/// the TACTICS_COST mod is active, by a percentage picked from the modLevel argument rather
		/// than from the player's mod level.
		/// </summary>
		public int GetModifiedSkillUsageCost(int type, int modLevel)
		{
			int currLevel = thePlayerScript.GetSkillLevel(type);
			int baseCost = GetBaseSkillUsageCost(type, currLevel);

			// Without an active TACTICS_COST mod, modLevel is ignored and the base cost is
			// returned unchanged.
			if(thePlayerScript.IsModActive((int)modTypeEnum.TACTICS_COST))
			{
				int percentage = 0;
				// Levels 2 to 9 keep 95% down to 60% of the cost, in 5-point steps, matching the
				// 5% to 40% 'Cheaper Tactics' text in GetModModifierText; any other modLevel keeps
				// 100%.
				switch(modLevel)
				{
					case 2:
						percentage = 95;
						break;
					case 3:
						percentage = 90;
						break;
					case 4:
						percentage = 85;
						break;
					case 5:
						percentage = 80;
						break;
					case 6:
						percentage = 75;
						break;


					case 7:
						percentage = 70;
						break;
					case 8:
						percentage = 65;
						break;

					case 9:
						percentage = 60;
						break;
					default:
						percentage = 100;
						break;
				}

				// Integer math truncates toward zero: a base cost of 26 at modLevel 3 gives 26 *
				// 90 = 2340, then 2340 / 100 = 23. Multiplying before dividing avoids losing the
				// percentage entirely.
				return (baseCost*percentage)/100;
			}
			else
			{
				return baseCost;
			}
		}
		
		/// <summary>
		/// Returns the per-use cost of a skill at a given level, with tables that cover levels 2 to
		/// 9 only. The level is passed in, so callers can price levels the player has not reached.
		/// </summary>
		public int GetBaseSkillUsageCost(int type, int level)
		{
			// 999 stays as the result for listed skill types whose table has no entry for the
			// level, such as level 0 or 1 for every table without a default.
			int retVal = 999;
			
			switch(type)
			{
				// Bomber cost rises by 6 per level, from 20 at level 2 to 62 at level 9.
				case (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER: // bomb
					switch(level)
					{
							
						case 2:
							retVal = 20;
							break;
						case 3:
							retVal = 26;
							break;
						case 4:
							retVal = 32;
							break;
						case 5:
							retVal = 38;
							break;
						case 6:
							retVal = 44;
							break;
						case 7:
							retVal = 50;
							break;
						case 8:
							retVal = 56;
							break;
						case 9:
							retVal = 62;
							break;
					}
					break;
				
				case (int)skillTypeEnum.COLLECT_MISSILE_TILES: // missile extraction
				case (int)skillTypeEnum.COLLECT_HEALTH_TILES: // health extraction
				case (int)skillTypeEnum.COLLECT_DEFENSE_TILES: // radar boost
				case (int)skillTypeEnum.COLLECT_MONEY_TILES: // money funnel
					// The four collect skills rise by 2 per level, from 20 at level 2 to 34 at
					// level 9.
					switch(level)
					{
						case 2:
							retVal = 20;
							break;
						case 3:
							retVal = 22;
							break;
						case 4:
							retVal = 24;
							break;
						case 5:
							retVal = 26;
							break;
						case 6:
							retVal = 28;
							break;
						case 7:
							retVal = 30;
							break;
						case 8:
							retVal = 32;
							break;
						case 9:
							retVal = 34;
							break;
					}		
					break;
					
				case (int)skillTypeEnum.DESTROY_3_X_3: // grenade
				case (int)skillTypeEnum.DESTROY_ROW: // tank
					switch(level)
					{
						case 2:
							retVal = 25;
							break;
						case 3:
							retVal = 27;
							break;
						case 4:
							retVal = 29;
							break;
						case 5:
							retVal = 31;
							break;
						case 6:
							retVal = 33;
							break;
						case 7:
							retVal = 35;
							break;
						case 8:
							retVal = 37;
							break;
						case 9:
							retVal = 40;
							break;
						// Grenade and Tank are the only skills whose table has a default, so
						// levels outside 2 to 9 cost 25 instead of 999.
						default:
							retVal = 25;
							break;
					}
					break;
				
				// peace
				case (int)skillTypeEnum.PEACE:
					switch(level)
					{
						case 2:
							retVal = 35;
							break;
						case 3:
							retVal = 37;
							break;
						case 4:
							retVal = 39;
							break;
						case 5:
							retVal = 41;
							break;
						case 6:
							retVal = 43;
							break;
						case 7:
							retVal = 45;
							break;
						case 8:
							retVal = 47;
							break;
						case 9:
							retVal = 50;
							break;
					}
					break;
				case (int)skillTypeEnum.RADAR_TO_HEALTH: // radar to health
				case (int)skillTypeEnum.MONEY_TO_MISSILE: // money to missiles
				case (int)skillTypeEnum.RANDOM_MISSILES:
					// These conversion skills get cheaper as the level rises, from 55 at level 2
					// down to 41 at level 9.
					switch(level)
					{
						case 2:
							retVal = 55;
							break;
						case 3:
							retVal = 53;
							break;
						case 4:
							retVal = 51;
							break;
						case 5:
							retVal = 49;
							break;
						case 6:
							retVal = 47;
							break;
						case 7:
							retVal = 45;
							break;
						case 8:
							retVal = 43;
							break;
						case 9:
							retVal = 41;
							break;												
					}
					break;
				
				// biological warfare
				case (int)skillTypeEnum.BIOHAZARD:
					// Biological Warfare rises by 5 per level, from 35 at level 2 to 70 at level
					// 9.
					switch(level)
					{
						case 2:
							retVal = 35;
							break;
						case 3:
							retVal = 40;
							break;
						case 4:
							retVal = 45;
							break;
						case 5:
							retVal = 50;
							break;
						case 6:
							retVal = 55;
							break;
						case 7:
							retVal = 60;
							break;
						case 8:
							retVal = 65;
							break;
						case 9:
							retVal = 70;
							break;
					}
					break;
				
				// nuke it
				case (int)skillTypeEnum.CLEAR_ALL_TILES:
					// Board Nuker also gets cheaper as the level rises, by 2 per level and then by
					// 3 for the last two levels, ending at 44.
					switch(level)
					{
						case 2:
							retVal = 60;
							break;
						case 3:
							retVal = 58;
							break;
						case 4:
							retVal = 56;
							break;
						case 5:
							retVal = 54;
							break;
						case 6:
							retVal = 52;
							break;
						case 7:
							retVal = 50;
							break;
						case 8:
							retVal = 47;
							break;
						case 9:
							retVal = 44;
							break;
					}
					break;
				case (int)skillTypeEnum.NONE:
					// NONE has a flat cost of 100 at every level.
					retVal = 100;
					break;
				default:
					// Any other skill type, such as LOCKED, returns 998, which differs from the
					// 999 given for a listed type with a level outside its table.
					retVal = 998;
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns a skill's power at the player's current level by reading it from thePlayerScript
		/// and passing it to the two-argument overload.
		/// </summary>
		public int GetSkillPower(int theType)
		{
			int currLevel = thePlayerScript.GetSkillLevel(theType);
			return GetSkillPower(theType, currLevel);
		}
		
		
		/// <summary>
		/// Returns a skill's power at a given level, or 0 when the type has no case or, for tables
		/// without a default, when the level is outside 2 to 9. The numbers match the text in
		/// GetSkillModifierText, so both should be changed together.
		/// </summary>
		public int GetSkillPower(int theType, int level)
		{
			int retVal = 0;
			switch(theType)
			{
				case (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER:
					switch(level)
					{
						case 2:
							retVal = 5;
							break;
						case 3:
							retVal = 8;
							break;
						case 4:
							retVal = 11;
							break;
						case 5:
							retVal = 14;
							break;
						case 6:
							retVal = 17;
							break;
						case 7:
							retVal = 20;
							break;
						case 8:
							retVal = 23;
							break;
						case 9:
							retVal = 26;
							break;
						// Any level outside 2 to 9, including 0 and 1, gives Bomber 6, one more
						// than its level 2 value of 5.
						default:
							retVal = 6;
							break;
					}
					break;
				
				case (int)skillTypeEnum.COLLECT_MISSILE_TILES: // missile extraction
				case (int)skillTypeEnum.COLLECT_DEFENSE_TILES: // radar boost
				case (int)skillTypeEnum.COLLECT_MONEY_TILES: // money funnel
					// Missile, radar and money collect skills share one table, running from 15 at
					// level 2 to 100 at level 9.
					switch(level)
					{							
						case 2:
							retVal = 15;
							break;
						case 3:
							retVal = 25;
							break;
						case 4:
							retVal = 35;
							break;
						case 5:
							retVal = 45;
							break;
						case 6:
							retVal = 60;
							break;
						case 7:
							retVal = 75;
							break;
						case 8:
							retVal = 85;
							break;
						case 9:
							retVal = 100;
							break;
					}
					break;
				
				// Health Extraction has a lower table than the other collect skills, from 5 at
				// level 2 to 70 at level 9.
				case (int)skillTypeEnum.COLLECT_HEALTH_TILES: // health extraction
					switch(level)
					{
						case 2:
							retVal = 5;
							break;
						case 3:
							retVal = 10;
							break;
						case 4:
							retVal = 15;
							break;
						case 5:
							retVal = 25;
							break;
						case 6:
							retVal = 35;
							break;
						case 7:
							retVal = 50;
							break;
						case 8:
							retVal = 60;
							break;
						case 9:
							retVal = 70;
							break;
					}
					break;
								
				case (int)skillTypeEnum.PEACE: // peace
				case (int)skillTypeEnum.DESTROY_3_X_3: // grenade
				case (int)skillTypeEnum.DESTROY_ROW: // tank
					switch(level)
					{
						case 2:
							retVal = 25;
							break;
						case 3:
							retVal = 40;
							break;
						case 4:
							retVal = 60;
							break;
						case 5:
							retVal = 80;
							break;
						case 6:
							retVal = 100;
							break;
						case 7:
							retVal = 125;
							break;
						case 8:
							retVal = 150;
							break;
						case 9:
							retVal = 175;
							break;
						// Peace, Grenade and Tank give 25 at any level outside 2 to 9, the same as
						// level 2.
						default:
							retVal = 25;
							break;
					}
					break;
				
				// Biological Warfare power times the turn count shown in GetSkillModifierText
				// gives the total damage that text quotes; for example level 4 is 4 x 5 = 20 and
				// level 9 is 7 x 7 = 49.
				case (int)skillTypeEnum.BIOHAZARD: // biological warfare
					switch(level)
					{
						case 2:
							retVal = 3;
							break;
						case 3:
							retVal = 4;
							break;
						case 4:
							retVal = 4;
							break;
						case 5:
							retVal = 5;
							break;
						case 6:
							retVal = 5;
							break;
						case 7:
							retVal = 5;
							break;
						case 8:
							retVal = 6;
							break;
						case 9:
							retVal = 7;
							break;
					}
					break;
			}
			return retVal;
		}
		
		/// <summary>
		/// Returns a mod's power at the player's current level from thePlayerScript.GetModLevel.
		/// Mod types without a case here, such as TACTICS_COST, ENEMY_STARTS_WEAKENED and
		/// SPAWN_POWERUP, return 0 at every level.
		/// </summary>
		public int GetModPower(int theType)
		{
			int retVal = 0;
			int currLevel = thePlayerScript.GetModLevel(theType);
			switch(theType)
			{
				case (int)modTypeEnum.BONUS_TILES: // devilish bonus
					switch(currLevel)
					{
						case 2:
							retVal = 10;
							break;
						
						case 3:
							retVal = 15;
							break;

						case 4:
							retVal = 20;
							break;
						
						case 5:
							retVal = 30;
							break;

						case 6:
							retVal = 40;
							break;

						case 7:
							retVal = 50;
							break;
						
						case 8:
							retVal = 60;
							break;

						case 9:
							retVal = 70;
							break;
						// Any level outside 2 to 9 gives Bonus Tiles 1 rather than 0.
						default:
							retVal = 1;
							break;
					}
					break;
				case (int)modTypeEnum.BASE_CHAIN_VALUE: // base chain
				case (int)modTypeEnum.MONEY_PER_TURN: // funding
				case (int)modTypeEnum.XP_PER_TURN: // Recon
				case (int)modTypeEnum.BASE_TILE_DAMAGE: // Power
					// These four mods share a table that adds 1 per level, so level 2 gives 1 and
					// level 9 gives 8, matching the '+1' to '+8' text in GetModModifierText.
					switch(currLevel)
					{
						case 2:
							retVal = 1;
							break;
						
						case 3:
							retVal = 2;
							break;

						case 4:
							retVal = 3;
							break;
						
						case 5:
							retVal = 4;
							break;

						case 6:
							retVal = 5;
							break;

						case 7:
							retVal = 6;
							break;
						
						case 8:
							retVal = 7;
							break;

						case 9:
							retVal = 8;
							break;
					}
					break;
				case (int)modTypeEnum.MONEY_INSTEAD_OF_HEALTH: // Healthy Bonus
					// Healthy Bonus rises by 25 per level, from 25 at level 2 to 200 at level 9,
					// matching the conversion-rate text.
					switch(currLevel)
					{
						case 2:
							retVal = 25;
							break;
						
						case 3:
							retVal = 50;
							break;

						case 4:
							retVal = 75;
							break;
						
						case 5:
							retVal = 100;
							break;

						case 6:
							retVal = 125;
							break;

						case 7:
							retVal = 150;
							break;
						
						case 8:
							retVal = 175;
							break;

						case 9:
							retVal = 200;
							break;
					}
					break;
				
				case (int)modTypeEnum.MAX_HEALTH: // Revive
					switch(currLevel)
					{
						case 2:
							retVal = 15;
							break;
						
						case 3:
							retVal = 25;
							break;

						case 4:
							retVal = 35;
							break;
						
						case 5:
							retVal = 45;
							break;

						case 6:
							retVal = 60;
							break;

						case 7:
							retVal = 75;
							break;
						
						case 8:
							retVal = 100;
							break;

						case 9:
							retVal = 125;
							break;
					}
					break;	
				case (int)modTypeEnum.HOARDING: // encouragement 2.0
					// Hoarding tops out at 99 at level 9; outside levels 2 to 9 it gives 0.
					switch(currLevel)
					{
						case 2:
							retVal = 10;
							break;
						
						case 3:
							retVal = 20;
							break;

						case 4:
							retVal = 30;
							break;
						
						case 5:
							retVal = 45;
							break;

						case 6:
							retVal = 60;
							break;

						case 7:
							retVal = 75;
							break;
						
						case 8:
							retVal = 85;
							break;

						case 9:
							retVal = 99;
							break;
					}
					break;
				case (int)modTypeEnum.BONUS_CREDITS: // encouragement
					// Bonus Credits adds 10 per level, from 10 at level 2 to 80 at level 9.
					switch(currLevel)
					{
						case 2:
							retVal = 10;
							break;
						
						case 3:
							retVal = 20;
							break;

						case 4:
							retVal = 30;
							break;
						
						case 5:
							retVal = 40;
							break;

						case 6:
							retVal = 50;
							break;

						case 7:
							retVal = 60;
							break;
						
						case 8:
							retVal = 70;
							break;

						case 9:
							retVal = 80;
							break;
					}
					break;
			}
			return retVal;
		}
		
		
		/// <summary>
		/// Returns the tint color for an instant-use item, or gray when no case matches. Most items
		/// borrow tile or skill colors, so they follow any change made there.
		/// </summary>
		public Color GetColorForInstantItemType(int theType)
		{
			Color retVal = Color.gray;

			switch(theType)
			{
				case (int)instantUseItemEnum.DAMAGE:	// Attack Tile
					retVal = GetColorForTileType((int)tileTypeEnum.MISSILE);
					break;
				case (int)instantUseItemEnum.HEALTH:	// Health Tile
					retVal = GetColorForTileType((int)tileTypeEnum.HEALTH);
					break;
				case (int)instantUseItemEnum.MONEY:	// Money Tile
					retVal = GetColorForTileType((int)tileTypeEnum.MONEY);
					break;
				case (int)instantUseItemEnum.DESTROY_3_X_3:	// Grenades
					retVal = Color.cyan;
					break;		
				case (int)instantUseItemEnum.PEACE:	// Damage to enemy tiles
					retVal = GetColorForSkillType((int)skillTypeEnum.PEACE);
					break;	
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Builds the description shown for an instant-use item, with the item's current power put
		/// into the sentence where it applies.
		/// </summary>
		public string GetInstantUseItemText(int theType)
		{
			string retVal = string.Empty;
			
			// The power is computed before the switch for every type, even ones whose text does
			// not include it, so the call reads theHudScript and theOpponentScript every time.
			int power = GetInstantUseItemPower(theType);
			
			switch(theType)
			{
				case (int)instantUseItemEnum.DAMAGE: // damage
					retVal = "Deal " + power + " damage to the enemy";
					break;
				case (int)instantUseItemEnum.HEALTH: // health
					retVal = "Regain " + power + " health";
					break;
				case (int)instantUseItemEnum.MONEY: // money
					retVal = "Gain " + power + " money";
					break;
				case (int)instantUseItemEnum.DESTROY_3_X_3: // jack in the cactus
					retVal = "Deploy grenades";
					break;
				case (int)instantUseItemEnum.PEACE: // peace through war.
					retVal = "Deal " + power + " damage to enemy tiles";
					break;
				// Any type without a case shows "UPGRADE".
				default:
					retVal = "UPGRADE";
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the sprite id for an instant-use item. Unlike the other sprite methods, the
		/// fallback here is 0 rather than -1, so an unknown type gets whatever sprite has id 0.
		/// </summary>
		public int GetSpriteIDForInstantUseItemType(int theType)
		{
			int retVal = 0;
			
			switch(theType)
			{
			// The damage item uses the Bomber skill icon, not the missile tile icon.
			case (int)instantUseItemEnum.DAMAGE:	// Attack Tile
				retVal = GetSpriteIDForSkillType((int)skillTypeEnum.DIRECT_DAMAGE_BOMBER);
				break;
			case (int)instantUseItemEnum.HEALTH:	// Health Tile
				retVal = GetSpriteIDForTileType((int)tileTypeEnum.HEALTH);
				break;
			case (int)instantUseItemEnum.MONEY:	// Money Tile
				retVal = GetSpriteIDForTileType((int)tileTypeEnum.MONEY);
				break;
			case (int)instantUseItemEnum.DESTROY_3_X_3: // jack in the cactus
				retVal = GetSpriteIDForSkillType((int)skillTypeEnum.DESTROY_3_X_3);
				break;
			case (int)instantUseItemEnum.PEACE: // peace through war.
				retVal = GetSpriteIDForSkillType((int)skillTypeEnum.PEACE);
				break;			
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the current strength of an instant-use item. Most values scale with progress: in
		/// an endless level they grow with the opponent's current challenge level, otherwise with
		/// the opponent's maximum health or the current level number. Any type without a case
		/// returns 1.
		/// </summary>
		public int GetInstantUseItemPower(int theType)
		{
			int retVal = 0;
			
			switch(theType)
			{
				case (int)instantUseItemEnum.DAMAGE: // damage
					// Endless damage is 5 plus a quarter of the challenge level, e.g. challenge 20
					// gives 10; otherwise it is 5 plus an eighth of the opponent's max health,
					// e.g. 200 gives 30.
					if(theHudScript.IsEndlessLevel())
					{
						retVal = 5 + theOpponentScript.GetCurrentChallengeLevel()/4;
					}
					else
					{
						retVal = (5 + (theOpponentScript.GetHealthMax() / 8));
					}

					// The clamp sets a minimum of 8, so a challenge level of 0, which gives 5,
					// still deals 8; the result never exceeds 250.
					retVal = Mathf.Clamp(retVal, 8, 250);
					break;
				case (int)instantUseItemEnum.HEALTH: // health
					// 20% of the player's max health, multiplied before dividing so integer math
					// keeps the fraction: 150 gives 30, 400 gives 80 and is then clamped to 64,
					// and anything under 50 is clamped up to 10.
					retVal = thePlayerScript.GetHealthMax() * 20 / 100;
					retVal = Mathf.Clamp(retVal, 10, 64);
					break;
				case (int)instantUseItemEnum.MONEY: // money
					if(theHudScript.IsEndlessLevel())
					{
						// Endless money is 30 plus the challenge level, e.g. challenge 12 gives
						// 42.
						retVal = 30 + theOpponentScript.GetCurrentChallengeLevel();	

					}
					else
					{
						int levelNum = theHudScript.GetCurrentLevelNum();
						// Outside endless mode money grows with half the level number, truncated:
						// level 11 gives 35 + 5 = 40.
						retVal = 35 + (levelNum/2);
					}
					// Both money formulas are held between 30 and 250.
					retVal = Mathf.Clamp(retVal, 30, 250);

					break;
				case (int)instantUseItemEnum.DESTROY_3_X_3: // jack in the cactus
					// The grenade item's power is the player's own Grenade skill power at their
					// current level, so it is 25 even before that skill is upgraded.
					retVal = GetSkillPower((int)skillTypeEnum.DESTROY_3_X_3);
					break;
				case (int)instantUseItemEnum.PEACE: // peace through war.
					// Peace is the only scaled item with no clamp: endless gives 30 plus four
					// times the challenge level, otherwise 40 plus twice the level number, e.g.
					// level 10 gives 60.
					if(theHudScript.IsEndlessLevel())
					{
						retVal = 30 + theOpponentScript.GetCurrentChallengeLevel() * 4;

					}
					else
					{
						int levelNum = theHudScript.GetCurrentLevelNum();
						retVal = 40 + (levelNum*2);
					}
					break;
				default:
					retVal = 1;
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the display name of a mod type. Several names differ from the enum names, for
		/// example TACTICS_COST shows as "Subsidy" and SPAWN_POWERUP as "The Creator"; NONE, LOCKED
		/// and unknown types get the placeholder text from the default case.
		/// </summary>
		public string GetModName(int theType)
		{
			string retVal = string.Empty;
			switch(theType)
			{
				case (int)modTypeEnum.BONUS_TILES: // devilish bonus
					retVal = "Bonus Tiles";
					break;
				case (int)modTypeEnum.BASE_CHAIN_VALUE: // base chain
					retVal = "Base Chain";
					break;
				case (int)modTypeEnum.MONEY_PER_TURN: // funding
					retVal = "Funding";
					break;
				case (int)modTypeEnum.TACTICS_COST: // reacharge
					retVal = "Subsidy";
					break;
				case (int)modTypeEnum.MAX_HEALTH: // wellness
					retVal = "Wellness";
					break;
				case (int)modTypeEnum.ENEMY_STARTS_WEAKENED: // defense
					retVal = "Shield";
					break;
				case (int)modTypeEnum.XP_PER_TURN: // recon
					retVal = "Recon";
					break;
				case (int)modTypeEnum.BASE_TILE_DAMAGE: // power
					retVal = "Power";
					break;
				case (int)modTypeEnum.MONEY_INSTEAD_OF_HEALTH: // healthy bonus
					retVal = "Healthy Bonus";
					break;
				case (int)modTypeEnum.SPAWN_POWERUP: // momentum (powerups)
					retVal = "The Creator";
					break;
				case (int)modTypeEnum.BONUS_CREDITS: // encouragement
					retVal = "Quick Fix";
					break;
				case (int)modTypeEnum.HOARDING: // encouragement 2.0
					retVal = "Hoarding";
					break;
				default:
					retVal = "default text is cool";
			
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the longer description of a mod type. The strings carry their own line breaks as
		/// \n and begin with the same ^4 marker used in the modifier text, so a new entry should
		/// follow that layout.
		/// </summary>
		public string GetModDescription(int theType)
		{
			string retVal = string.Empty;
			switch(theType)
			{
				case (int)modTypeEnum.BONUS_TILES: // devilish bonus
					retVal = "^4Generate extra damage/health/etc\nwhen completing chains of 8\nor more";  
					break;
				case (int)modTypeEnum.BASE_CHAIN_VALUE: // base chain
					retVal = "^4Increases the value of a completed\nchain";
					break;
				case (int)modTypeEnum.MONEY_PER_TURN: // funding
					retVal = "^4Gain money each turn";
					break;
				case (int)modTypeEnum.TACTICS_COST: // reacharge
					retVal = "^4Reduces the usage cost of tactics";
					break;
				case (int)modTypeEnum.MAX_HEALTH: // wellness
					retVal = "^4Increases max health";
					break;
				case (int)modTypeEnum.ENEMY_STARTS_WEAKENED: // defense
					retVal = "^4Enemy tiles start with less power";
					break;
				case (int)modTypeEnum.XP_PER_TURN: // recon
					retVal = "^4Add to the radar's bonus meter each\nturn";
					break;
				case (int)modTypeEnum.BASE_TILE_DAMAGE: // power
					retVal = "^4Deal extra damage to enemy tiles\nfor each tile that's added to\nthe chain";
					break;
				case (int)modTypeEnum.MONEY_INSTEAD_OF_HEALTH: // healthy bonus
					retVal = "^4Gain money instead of health when\nhealth is already at 100%";
					break;
				case (int)modTypeEnum.SPAWN_POWERUP: // momentum (powerups)
					retVal = "^4Spawn a powerup tile when clearing\nchains of 12 or more tiles";
					break;
				case (int)modTypeEnum.BONUS_CREDITS: // encouragement
					retVal = "^4Gain extra RAM after each\nbattle";
					break;
				case (int)modTypeEnum.HOARDING: // encouragement 2.0
					retVal = "^4Start battles with extra money\nand slightly fill the bonus meter";
					break;
				default:
					retVal = "default text is cool";
			
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the per-level modifier line for a mod type, covering levels 2 to 9 only; any
		/// other level gives an empty string, while an unknown mod type gives the placeholder text.
		/// The numbers are written into the strings by hand and mirror GetModPower and
		/// GetModifiedSkillUsageCost, so all of them must be changed together.
		/// </summary>
		public string GetModModifierText(int theType, int level)
		{
			string retVal = string.Empty;
			switch(theType)
			{
				case (int)modTypeEnum.BONUS_TILES: // devilish bonus
					switch(level)
					{
						case 2:
							retVal = "^010% ^4Chain Bonus";
							break;
						
						case 3:
							retVal = "^015% ^4Chain Bonus";
							break;

						case 4:
							retVal = "^020% ^4Chain Bonus";
							break;
						
						case 5:
							retVal = "^030% ^4Chain Bonus";
							break;

						case 6:
							retVal = "^040% ^4Chain Bonus";
							break;

						case 7:
							retVal = "^050% ^4Chain Bonus";
							break;
						
						case 8:
							retVal = "^060% ^4Chain Bonus";
							break;

						case 9:
							retVal = "^070% ^4Chain Bonus";
							break;
					}	
					break;
				// The PowerUp level shown is always one less than the mod level, so mod level 2
				// reads as PowerUp Level 1.
				case (int)modTypeEnum.SPAWN_POWERUP: // momentum (powerups)
					switch(level)
					{
						case 2:
							retVal = "^4PowerUp Level ^01";
							break;
						
						case 3:
							retVal = "^4PowerUp Level ^02";
							break;

						case 4:
							retVal = "^4PowerUp Level ^03";
							break;
						
						case 5:
							retVal = "^4PowerUp Level ^04";
							break;

						case 6:
							retVal = "^4PowerUp Level ^05";
							break;

						case 7:
							retVal = "^4PowerUp Level ^06";
							break;
						
						case 8:
							retVal = "^4PowerUp Level ^07";
							break;

						case 9:
							retVal = "^4PowerUp Level ^08";
							break;
					}
					break;
				case (int)modTypeEnum.BASE_CHAIN_VALUE: // base chain
					switch(level)
					{
						case 2:
							retVal = "^0+1 ^4Base Chain Value";
							break;
						
						case 3:
							retVal = "^0+2 ^4Base Chain Value";
							break;

						case 4:
							retVal = "^0+3 ^4Base Chain Value";
							break;
						
						case 5:
							retVal = "^0+4 ^4Base Chain Value";
							break;

						case 6:
							retVal = "^0+5 ^4Base Chain Value";
							break;

						case 7:
							retVal = "^0+6 ^4Base Chain Value";
							break;
						
						case 8:
							retVal = "^0+7 ^4Base Chain Value";
							break;

						case 9:
							retVal = "^0+8 ^4Base Chain Value";
							break;
					}
					break;
				
				case (int)modTypeEnum.MONEY_PER_TURN: // funding
					switch(level)
					{
						case 2:
							retVal = "^0+1 ^4Money Per Turn";
							break;
						
						case 3:
							retVal = "^0+2 ^4Money Per Turn";
							break;

						case 4:
							retVal = "^0+3 ^4Money Per Turn";
							break;
						
						case 5:
							retVal = "^0+4 ^4Money Per Turn";
							break;

						case 6:
							retVal = "^0+5 ^4Money Per Turn";
							break;

						case 7:
							retVal = "^0+6 ^4Money Per Turn";
							break;
						
						case 8:
							retVal = "^0+7 ^4Money Per Turn";
							break;

						case 9:
							retVal = "^0+8 ^4Money Per Turn";
							break;
					}
					break;
				
				case (int)modTypeEnum.TACTICS_COST: // reacharge
					// Each percentage equals 100 minus the percentage kept in
					// GetModifiedSkillUsageCost; for example level 6 keeps 75% there and reads 25%
					// cheaper here.
					switch(level)
					{
						case 2:
							retVal = "^05% ^4Cheaper Tactics";
							break;
						
						case 3:
							retVal = "^010% ^4Cheaper Tactics";
							break;

						case 4:
							retVal = "^015% ^4Cheaper Tactics";
							break;
						
						case 5:
							retVal = "^020% ^4Cheaper Tactics";
							break;

						case 6:
							retVal = "^025% ^4Cheaper Tactics";
							break;

						case 7:
							retVal = "^030% ^4Cheaper Tactics";
							break;
						
						case 8:
							retVal = "^035% ^4Cheaper Tactics";
							break;

						case 9:
							retVal = "^040% ^4Cheaper Tactics";
							break;
					}
					break;
				
				case (int)modTypeEnum.MAX_HEALTH: // wellness
					switch(level)
					{
						case 2:
							retVal = "^0+15 ^4Max Health";
							break;
						
						case 3:
							retVal = "^0+25 ^4Max Health";
							break;

						case 4:
							retVal = "^0+35 ^4Max Health";
							break;
						
						case 5:
							retVal = "^0+45 ^4Max Health";
							break;

						case 6:
							retVal = "^0+60 ^4Max Health";
							break;

						case 7:
							retVal = "^0+75 ^4Max Health";
							break;
						
						case 8:
							retVal = "^0+100 ^4Max Health";
							break;

						case 9:
							retVal = "^0+125 ^4Max Health";
							break;
					}
					break;
				
				case (int)modTypeEnum.ENEMY_STARTS_WEAKENED: // defense
					// Shield text lowers enemy power by 5% per level, from -5% at level 2 to -40%
					// at level 9; GetModPower has no case for this mod and returns 0 for it.
					switch(level)
					{
						case 2:
							retVal = "^0-5% ^4Enemy Power";
							break;
						
						case 3:
							retVal = "^0-10% ^4Enemy Power";
							break;

						case 4:
							retVal = "^0-15% ^4Enemy Power";
							break;
						
						case 5:
							retVal = "^0-20% ^4Enemy Power";
							break;

						case 6:
							retVal = "^0-25% ^4Enemy Power";
							break;

						case 7:
							retVal = "^0-30% ^4Enemy Power";
							break;
						
						case 8:
							retVal = "^0-35% ^4Enemy Power";
							break;

						case 9:
							retVal = "^0-40% ^4Enemy Power";
							break;
					}
					break;
				
				case (int)modTypeEnum.XP_PER_TURN: // recon
					switch(level)
					{
						case 2:
							retVal = "^0+1% ^4Recon Per Turn";
							break;
						
						case 3:
							retVal = "^0+2% ^4Recon Per Turn";
							break;

						case 4:
							retVal = "^0+3% ^4Recon Per Turn";
							break;
						
						case 5:
							retVal = "^0+4% ^4Recon Per Turn";
							break;

						case 6:
							retVal = "^0+5% ^4Recon Per Turn";
							break;

						case 7:
							retVal = "^0+6% ^4Recon Per Turn";
							break;
						
						case 8:
							retVal = "^0+7% ^4Recon Per Turn";
							break;

						case 9:
							retVal = "^0+8% ^4Recon Per Turn";
							break;
					}
					break;
				
				case (int)modTypeEnum.BASE_TILE_DAMAGE: // power
					switch(level)
					{
						case 2:
							retVal = "^0+1 ^4Damage/tile";
							break;
						
						case 3:
							retVal = "^0+2 ^4Damage/tile";
							break;

						case 4:
							retVal = "^0+3 ^4Damage/tile";
							break;
						
						case 5:
							retVal = "^0+4 ^4Damage/tile";
							break;

						case 6:
							retVal = "^0+5 ^4Damage/tile";
							break;

						case 7:
							retVal = "^0+6 ^4Damage/tile";
							break;
						
						case 8:
							retVal = "^0+7 ^4Damage/tile";
							break;

						case 9:
							retVal = "^0+8 ^4Damage/tile";
							break;
					}
					break;
				
				case (int)modTypeEnum.MONEY_INSTEAD_OF_HEALTH: // healthy bonus
					switch(level)
					{
						case 2:
							retVal = "^025% ^4Conversion Rate";
							break;
						
						case 3:
							retVal = "^050% ^4Conversion Rate";
							break;

						case 4:
							retVal = "^075% ^4Conversion Rate";
							break;
						
						case 5:
							retVal = "^0100% ^4Conversion Rate";
							break;

						case 6:
							retVal = "^0125% ^4Conversion Rate";
							break;

						case 7:
							retVal = "^0150% ^4Conversion Rate";
							break;
						
						case 8:
							retVal = "^0175% ^4Conversion Rate";
							break;

						case 9:
							retVal = "^0200% ^4Conversion Rate";
							break;
					}
					break;
				
				case (int)modTypeEnum.BONUS_CREDITS: // encouragement
					// Bonus Credits text quotes the same numbers, as percentages, that GetModPower
					// returns for this mod.
					switch(level)
					{
						case 2:
							retVal = "^010% ^4Bonus RAM";
							break;
						
						case 3:
							retVal = "^020% ^4Bonus RAM";
							break;

						case 4:
							retVal = "^030% ^4Bonus RAM";
							break;
						
						case 5:
							retVal = "^040% ^4Bonus RAM";
							break;

						case 6:
							retVal = "^050% ^4Bonus RAM";
							break;

						case 7:
							retVal = "^060% ^4Bonus RAM";
							break;
						
						case 8:
							retVal = "^070% ^4Bonus RAM";
							break;

						case 9:
							retVal = "^080% ^4Bonus RAM";
							break;
					}
					break;
				
				case (int)modTypeEnum.HOARDING: // encouragement 2.0
					switch(level)
					{
						case 2:
							retVal = "^0+10 ^4Money/Bonus Meter";
							break;
						
						case 3:
							retVal = "^0+20 ^4Money/Bonus Meter";
							break;

						case 4:
							retVal = "^0+30 ^4Money/Bonus Meter";
							break;
						
						case 5:
							retVal = "^0+45 ^4Money/Bonus Meter";
							break;

						case 6:
							retVal = "^0+60 ^4Money/Bonus Meter";
							break;

						case 7:
							retVal = "^0+75 ^4Money/Bonus Meter";
							break;
						
						case 8:
							retVal = "^0+85 ^4Money/Bonus Meter";
							break;

						case 9:
							retVal = "^0+99 ^4Money/Bonus Meter";
							break;
					}
					break;
				default:
					// Mod types without a case here, such as TACTICS_COST's neighbours NONE and
					// LOCKED, get the placeholder text.
					retVal = "default text is cool";
			
					break;
			}
			
			return retVal;
		}
		
		
		/// <summary>
		/// Returns the display name of a skill type; NONE, LOCKED and any other type without a case
		/// get the placeholder text.
		/// </summary>
		public string GetSkillName(int theType)
		{
			string retVal = string.Empty;
			switch(theType)
			{
				case (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER:	// bomb
					retVal = "Bomber";
					break;
				case (int)skillTypeEnum.COLLECT_MISSILE_TILES:
					retVal = "Missile Extraction";
					break;
				case (int)skillTypeEnum.COLLECT_HEALTH_TILES:
					retVal = "Health Extraction";
					break;
				case (int)skillTypeEnum.COLLECT_DEFENSE_TILES:
					retVal = "Radar Boost";
					break;
				case (int)skillTypeEnum.COLLECT_MONEY_TILES:
					retVal = "Money Funnel";
					break;
				case (int)skillTypeEnum.DESTROY_3_X_3:
					retVal = "Grenade";
					break;
				// peace
				case (int)skillTypeEnum.PEACE:
					retVal = "Peace";
					break;
				case (int)skillTypeEnum.DESTROY_ROW:
					retVal = "Tank";
					break;
				case (int)skillTypeEnum.RADAR_TO_HEALTH:
					retVal = "Radar To Health";
					break;
				case (int)skillTypeEnum.MONEY_TO_MISSILE:
					retVal = "Money To Missiles";
					break;
				case (int)skillTypeEnum.RANDOM_MISSILES:
					retVal = "Random Missiles";
					break;
				case (int)skillTypeEnum.BIOHAZARD:
					retVal = "Biological Warfare";
					break;
					
				// nuke it
				case (int)skillTypeEnum.CLEAR_ALL_TILES:
					retVal = "Board Nuker";
					break;
					
				default:
					retVal = "default text is cool";
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the description of a skill type, with embedded \n line breaks and the ^4 marker
		/// at the start, in the same layout as the mod descriptions.
		/// </summary>
		public string GetSkillDescription(int theType)
		{
			string retVal = string.Empty;
			switch(theType)
			{
				case (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER:	// bomb
					retVal = "^4Deals immediate damage to your\nopponent";
					break;
				case (int)skillTypeEnum.COLLECT_MISSILE_TILES: // missile extraction
					retVal = "^4Collect all missile tiles and\ndeal damage to enemy missile tiles";
					break;
				case (int)skillTypeEnum.COLLECT_HEALTH_TILES: // health extraction
					retVal = "^4Collect all health tiles and\ndeal damage to enemy health tiles";
					break;
				case (int)skillTypeEnum.COLLECT_DEFENSE_TILES: // radar boost
					retVal = "^4Collect all radar tiles and\ndeal damage to enemy radar tiles";
					break;
				case (int)skillTypeEnum.COLLECT_MONEY_TILES: // money funnel
					retVal = "^4Collect all money tiles and\ndeal damage to enemy money tiles";
					break;
				case (int)skillTypeEnum.DESTROY_3_X_3: // grenade
					retVal = "^4Damage enemy tiles in a 3x3 grid\nand destroy all other tiles caught\nin the blast";
					break;
				// peace
				case (int)skillTypeEnum.PEACE:
					retVal = "^4Deal damage to all enemy tiles on\nthe board";
					break;
				case (int)skillTypeEnum.DESTROY_ROW: // tank
					retVal = "^4Damage enemy tiles and destroy all\nother tiles in the chosen row";
					break;
				case (int)skillTypeEnum.RADAR_TO_HEALTH: // CONVERT RADAR
					retVal = "^4Convert all radar tiles to health\ntiles";
					break;
				case (int)skillTypeEnum.MONEY_TO_MISSILE: // CONVERT MONEY
					retVal = "^4Convert all money tiles to\nmissiles";
					break;
				case (int)skillTypeEnum.RANDOM_MISSILES: // RANDOM MISSILES
					retVal = "^4Randomly convert 6 tiles to\nmissiles";
					break;
				
				case (int)skillTypeEnum.BIOHAZARD: // biological warfare
					retVal = "^4Damage the enemy over multiple turns";
					break;
				case (int)skillTypeEnum.CLEAR_ALL_TILES: // nuke it or kill it
					retVal = "^4Clear all tiles from the board.\nThe new board will have no enemy\ntiles.";
					break;
				default:
					retVal = "default text is cool";
					break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Returns the per-level modifier line for a skill, covering levels 2 to 9. The damage
		/// figures repeat GetSkillPower's tables by hand, so a change to either must be copied to
		/// the other.
		/// </summary>
		public string GetSkillModifierText(int theType, int level)
		{
			string retVal = string.Empty;
			switch(theType)
			{
				case (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER:	// bomb
					switch(level)
					{						
						case 2:
							retVal = "^05 ^4Damage";
							break;
						case 3:
							retVal = "^08 ^4Damage";
							break;
						case 4:
							retVal = "^011 ^4Damage";
							break;
						case 5:
							retVal = "^014 ^4Damage";
							break;
						case 6:
							retVal = "^017 ^4Damage";
							break;
						case 7:
							retVal = "^020 ^4Damage";
							break;
						case 8:
							retVal = "^023 ^4Damage";
							break;
						case 9:
							retVal = "^026 ^4Damage";
							break;
					}
					break;
				case (int)skillTypeEnum.COLLECT_MISSILE_TILES: // missile extraction
				case (int)skillTypeEnum.COLLECT_DEFENSE_TILES: // radar boost
				case (int)skillTypeEnum.COLLECT_MONEY_TILES: // money funnel
					switch(level)
					{							
						case 2:
							retVal = "^015 ^4Dmg to enemy tiles";
							break;
						case 3:
							retVal = "^025 ^4Dmg to enemy tiles";
							break;
						case 4:
							retVal = "^035 ^4Dmg to enemy tiles";
							break;
						case 5:
							retVal = "^045 ^4Dmg to enemy tiles";
							break;
						case 6:
							retVal = "^060 ^4Dmg to enemy tiles";
							break;
						case 7:
							retVal = "^075 ^4Dmg to enemy tiles";
							break;
						case 8:
							retVal = "^085 ^4Dmg to enemy tiles";
							break;
						case 9:
							retVal = "^0100 ^4Dmg to enemy tiles";
							break;
					}
					break;
				
				case (int)skillTypeEnum.COLLECT_HEALTH_TILES: // health extraction
					switch(level)
					{
						case 2:
							retVal = "^05 ^4Dmg to enemy tiles";
							break;
						case 3:
							retVal = "^010 ^4Dmg to enemy tiles";
							break;
						case 4:
							retVal = "^015 ^4Dmg to enemy tiles";
							break;
						case 5:
							retVal = "^025 ^4Dmg to enemy tiles";
							break;
						case 6:
							retVal = "^035 ^4Dmg to enemy tiles";
							break;
						case 7:
							retVal = "^050 ^4Dmg to enemy tiles";
							break;
						case 8:
							retVal = "^060 ^4Dmg to enemy tiles";
							break;
						case 9:
							retVal = "^070 ^4Dmg to enemy tiles";
							break;
					}
					break;
								
				case (int)skillTypeEnum.PEACE: // peace
				case (int)skillTypeEnum.DESTROY_3_X_3: // grenade
				case (int)skillTypeEnum.DESTROY_ROW: // tank
					switch(level)
					{
						case 2:
							retVal = "^025 ^4Dmg to enemy tiles";
							break;
						case 3:
							retVal = "^040 ^4Dmg to enemy tiles";
							break;
						case 4:
							retVal = "^060 ^4Dmg to enemy tiles";
							break;
						case 5:
							retVal = "^080 ^4Dmg to enemy tiles";
							break;
						case 6:
							retVal = "^0100 ^4Dmg to enemy tiles";
							break;
						case 7:
							retVal = "^0125 ^4Dmg to enemy tiles";
							break;
						case 8:
							retVal = "^0150 ^4Dmg to enemy tiles";
							break;
						case 9:
							retVal = "^0175 ^4Dmg to enemy tiles";
							break;
					}
					break;
				case (int)skillTypeEnum.BIOHAZARD: // biological warfare
					// Each total is GetSkillPower's Biological Warfare value times the turn count
					// shown; for example level 8 reads 6 x 7 = 42.
					switch(level)
					{
						case 2:
							retVal = "^012 ^4Dmg over ^04 ^4Turns";
							break;
						case 3:
							retVal = "^016 ^4Dmg over ^04 ^4Turns";
							break;
						case 4:
							retVal = "^020 ^4Dmg over ^05 ^4Turns";
							break;
						case 5:
							retVal = "^025 ^4Dmg over ^05 ^4Turns";
							break;
						case 6:
							retVal = "^030 ^4Dmg over ^06 ^4Turns";
							break;
						case 7:
							retVal = "^035 ^4Dmg over ^07 ^4Turns";
							break;
						case 8:
							retVal = "^042 ^4Dmg over ^07 ^4Turns";
							break;
						case 9:
							retVal = "^049 ^4Dmg over ^07 ^4Turns";
							break;
					}
					break;
					
				// The three conversion skills have no modifier line, so they return an empty
				// string at every level, unlike unknown types, which get the placeholder text.
				case (int)skillTypeEnum.RADAR_TO_HEALTH: // radar to health
				case (int)skillTypeEnum.MONEY_TO_MISSILE: // money to missiles
				case (int)skillTypeEnum.RANDOM_MISSILES:
					break;
					
				// nuke it
				case (int)skillTypeEnum.CLEAR_ALL_TILES:
					// The cooldown shown drops by one turn per level from 15 at level 2 and stays
					// at 10 for levels 7, 8 and 9.
					switch(level)
					{
						case 2:
							retVal = "^015 ^4Turn Cooldown";
							break;
						case 3:
							retVal = "^014 ^4Turn Cooldown";
							break;
						case 4:
							retVal = "^013 ^4Turn Cooldown";
							break;
						case 5:
							retVal = "^012 ^4Turn Cooldown";
							break;
						case 6:
							retVal = "^011 ^4Turn Cooldown";
							break;
						case 7:
							retVal = "^010 ^4Turn Cooldown";
							break;
						case 8:
							retVal = "^010 ^4Turn Cooldown";
							break;
						case 9:
							retVal = "^010 ^4Turn Cooldown";
							break;
					}
					break;
					
				default:
					retVal = "default text is cool";
					break;
			}
			
			return retVal;
		}
		
		
		/// <summary>
		/// Decides what reward to grant after a level is beaten for the first time, keyed by the
		/// current level number from theHudScript. The result is a mod enum value, a number from
		/// 102 to 113, 999 for the card and end levels, or -99 when nothing is unlocked.
		/// </summary>
		public int GetNewItemUnlock()
		{
			int unlockType = -99; // -99 means dont unlock anything
			// Replaying a level that was already beaten always returns -99.
			if(theHudScript.firstTimeBeatingLevel)
			{
				switch(theHudScript.GetCurrentLevelNum())
				{
					// These results lie in the range that GetSpriteIDForTileType and
					// GetColorForTileType map to skill types by subtracting 101; for example 109
					// maps to skill type 8.
					case (int)levelEnum.ONE_C:
						unlockType = 109;
						break;

					case (int)levelEnum.ONE_E:
						unlockType = 103;
						break;

					case (int)levelEnum.TWO_A:
						unlockType = 105;
						break;

					case (int)levelEnum.TWO_C:
						unlockType = 108;
						break;

					case (int)levelEnum.TWO_E:
						unlockType = 112;
						break;

					case (int)levelEnum.THREE_A:
						unlockType = 110;
						break;

					case (int)levelEnum.THREE_D:
						unlockType = 106;
						break;

					case (int)levelEnum.FOUR_A:
						unlockType = 111;
						break;

					case (int)levelEnum.FOUR_D:
						unlockType = 107;
						break;

					case (int)levelEnum.FIVE_A:
						unlockType = 113;
						break;
						
					case (int)levelEnum.FIVE_D:
						unlockType = 102;
						break;
						
					case (int)levelEnum.ONE_B:
						// These levels unlock a mod, so the result is the mod's own enum value
						// with no offset.
						unlockType = (int)modTypeEnum.MONEY_PER_TURN;
						break;

					case (int)levelEnum.ONE_D:
						unlockType = (int)modTypeEnum.BONUS_TILES;
						break;

					case (int)levelEnum.ONE_F:
						unlockType = (int)modTypeEnum.SPAWN_POWERUP;
						break;

					case (int)levelEnum.TWO_B:
						unlockType = (int)modTypeEnum.MONEY_INSTEAD_OF_HEALTH;
						break;

					case (int)levelEnum.TWO_D:
						unlockType = (int)modTypeEnum.BASE_TILE_DAMAGE;
						break;

					case (int)levelEnum.TWO_F:
						unlockType = (int)modTypeEnum.BASE_CHAIN_VALUE;
						break;

					case (int)levelEnum.THREE_B:
						unlockType = (int)modTypeEnum.MAX_HEALTH;
						break;

					case (int)levelEnum.THREE_E:
						unlockType = (int)modTypeEnum.TACTICS_COST;
						break;

					case (int)levelEnum.FOUR_B:
						unlockType = (int)modTypeEnum.XP_PER_TURN;
						break;

					case (int)levelEnum.FOUR_E:
						unlockType = (int)modTypeEnum.HOARDING;
						break;

					case (int)levelEnum.FIVE_B:
						unlockType = (int)modTypeEnum.ENEMY_STARTS_WEAKENED;
						break;

					case (int)levelEnum.FIVE_E:
						unlockType = (int)modTypeEnum.BONUS_CREDITS;
						break;

					// empty space
					case (int)levelEnum.ONE_CARDS:
					// Like ONE_CARDS above, each card and end level returns 999, and any level
					// number not listed in this switch keeps -99.
					case (int)levelEnum.ONE_END:
					case (int)levelEnum.TWO_CARDS:
					case (int)levelEnum.TWO_END:
					case (int)levelEnum.THREE_CARDS:
					case (int)levelEnum.THREE_END:
					case (int)levelEnum.FOUR_CARDS:
					case (int)levelEnum.FOUR_END:
					case (int)levelEnum.FIVE_CARDS:
					case (int)levelEnum.FIVE_END:
						unlockType = 999;
						break;
				}
			}
			
			// -99 is also the result for a first win on any level not listed above.
			return unlockType;
		}
	}

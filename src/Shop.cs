using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
	[System.Serializable]
	public class Item
	{
		public Sprite imgButton; //Image for button
		public string keySave;  //PlayerPref key for this item
		public int numeberSave;  //number of item name "item 1 = 1"

		public int price;  //price of item
		public bool selectedSystem; //is selected on
		public bool isSold; //Is sold
		public bool isFree; //is Free
		public bool isSelected; //this item is selected
		public bool deleteItem; //delete current item

		public string nameItem = "Item";  //Name for Debug.Log("")
		public Color colorImg = Color.white;  //Color for img
		public string textSell = "+ ";    //text before price if item not selected
		public string textSold = "Sold";  //text after price if item selected and not selected
		public string textSelected = "Selected";  //text after price if item selected
		public string textNotSelected = "Not Selected";  //text after price if item not selected
		public int saveRoom = 1;  
	}
	public ButtonInfo templeButton;
	private ButtonInfo[] buttons;

	CoinsStore coins;     //for see how many coins (this script attach on other gameobject)
	public Transform parent;

	public GameObject uiShop;
	public string textFree = "Free";
	public Text textCoins;
	public Color colorSell = Color.red;           //color of  the button(text) if item costs
	public Color colorSold = Color.green;         //color of  the button(text) if item sold
	public Color colorSelected = Color.cyan;      //color of  the button(text) if item selected
	public Color colorFree = Color.green;         //color of  the button(text) if item is free

	public bool deleteAllItems;
	public Item[] items;

	int counter;
	bool isAdded;     //is items added

	private void Start()
	{
		coins = GetComponent<CoinsStore>();     //find CoinsStore script (example: attached this script on Menu) 
		UpdateCoins();    //update how many coints (default 0)

		if (uiShop.activeSelf == true)
		{
			UpdateButtonsState();   //add buttons you need
		}
	}

	private void Update()
	{
		if (isAdded == true)  //if items added
		{
			return;           //exit from function Update()
		}
		if (uiShop.activeSelf == true)  //wait when shop is open
		{
			UpdateButtonsState();       //add buttons you need
		}
	}


	//What is and isn't happening in each item, how to delete all save and add item from list



	void UpdateButtonsState()
	{
		buttons = new ButtonInfo[items.Length];  //new buttons = number of items
		counter = 0;                             //only 0 items


		foreach (var item in items)               //for all items name "item"
		{
			var clone = Instantiate(templeButton);  //clone instatiate button
			buttons[counter] = clone;                            // new button = clone
			clone.imgButton.sprite = item.imgButton;             //image = image WHICH YOU WRITE IN INSPECTOR
			clone.textPrice.text = item.textSell + item.price;   //text = user custom text + price
			clone.imgButton.color = item.colorImg;               //color of image = user COLOR
			clone.transform.parent = parent;
			Item thisItem = item;
			buttons[counter].button.onClick.AddListener(() =>
			{
				BuyItem(thisItem);                         //if item not sold than do sell
			});

			DeleteAllSave(item);                           //delete all saves if you want
			DeleteItem(thisItem);                          //delete this item if you need
			UpdateItemState(thisItem);                     //update item (settings for item)

			counter++;                                     //next....
		}
		UpdateFreeItems();
		UpdateSellState();
		isAdded = true;           //all items added!

	}

	
	void DeleteAllSave(Item i)                            //clear all saves for this item
	{                 
		if (deleteAllItems == true)
		{
			PlayerPrefs.DeleteKey(i.keySave + i.numeberSave);  // Delete key store.HighCoins + numberSave.( Example: HighCoins1 )
		}
	}

	void DeleteItem(Item i)                               // Delete current Item(This Item)
	{
		if (i.deleteItem == true)
		{
			PlayerPrefs.DeleteKey(i.keySave + i.numeberSave);  // Delete key store.HighCoins + numberSave.( Example: HighCoins1 )
		}
	}

	void UpdateItemState(Item i)                    //update this Items
	{
		if (PlayerPrefs.GetInt(i.keySave + i.numeberSave) == i.saveRoom) //get this ITEM save if save == current save
		{
			i.isSelected = true;                                         // current item selected
			i.isSold = true;                                             // current  item sold
		}
		if (PlayerPrefs.GetInt(i.keySave + i.numeberSave) == 0)         // get save this item == 0 (nothing saved)
		{
			i.isSelected = true;                                        // current item selected
			i.isSold = false;                                           // current item is not sold                                     
		}


		for (int s = 0; s < items.Length; s++)                             //for all items which you write in inspector
		{
			if (items[s].selectedSystem && items[s].isSold)                //if selectedSystem is On and item isSold
			{
				if (PlayerPrefs.GetInt(items[s].keySave + items[s].numeberSave) != items[s].saveRoom)    
				{
					items[s].isSelected = false;                           // current item not selected
				} 
				if (items[s].isSelected)                                   //if item selected
				{
					items[s].textSold = items[s].textSelected;             //then  SET text Selected
				}
				else if (items[s].isSelected == false)                     //else if is not selected
				{
					items[s].textSold = items[s].textNotSelected;          //then SET text NotSelected
				}
			}
		}
	}

	//Update price, and tell user how much coins and items costs

	void UpdateSellState()
	{
		for (int i = 0; i < counter; i++)                    //for all items 
		{
			var current = buttons[i];
			if (!items[i].isFree)                            // if item not free
			{
				if (items[i].isSold)                         // If item isSold
				{
					current.textPrice.text = items[i].textSold;         //SET Text for BUTTON
					current.textPrice.color = colorSold;                //SET Text color for BUTTON
				}

				if (!items[i].isSold)                                   //If item not sold
				{
					if(items[i].price > coins.HighCoins)                //If price bigger than current coins
					{
						current.textPrice.color = colorSell;            //SET Text color for BUTTON
					}
					else                                                //If price not bigger than current coins
					{
						current.textPrice.color = colorSold;            //SET Text color for BUTTON
					}
				}

				if (items[i].selectedSystem)                            //If selectedSystem is On
				{
					current.textPrice.color = colorSelected;           //SET Text color for BUTTON
				}
			}
			else                                                       //else if item is FREE
			{
				current.textPrice.text = textFree;                     //SET Text for button
				current.textPrice.color = colorFree;                   //SET Text color for BUTTON
			}
		}
	}

	void BuyItem(Item i)                                //Buy this item
	{
		SellItem(i);                                   //Be ready for  Selling
		UpdateSellState();                             //Update Sell State (how to change color and text)
		UpdateCoins();                                 //Update how much coins you have
		UpdateItemState(i);                            //Update item:bought and not bought
	}

	
	void SellItem(Item i)                                           //Sell Items
	{
		if (i.isSold == false && coins.HighCoins >= i.price)        //if item not sold and how much coins (current) >= item.price 
		{
			i.isSold = true;                                                                 //this item is sold
			i.isSelected = true;                                                            //this item is selected      
			PlayerPrefs.SetInt(i.keySave + i.numeberSave, i.saveRoom);                     //Save this item
			coins.HighCoins = coins.HighCoins - i.price;                                   //HighCoins (Current) = HighCoins (Current) - item.price
			coins.SaveHighCoins();                                                         //Save how much coins you have
			UpdateItem();                                                                  //Update item 
			UpdateItemState(i);                                                            //Update item state(how to item bought and not bought)
		}
		if (i.isSold || i.isFree)                                                    //else if item is sold or free
		{
			PlayerPrefs.SetInt(i.keySave + i.numeberSave, i.saveRoom);              //Save this item
				print(PlayerPrefs.GetInt(i.keySave + i.numeberSave));               //Debug.Log SAVE 
			UpdateItemState(i);                                                     //Update item state(how to item bought and not bought)
		}
	}

	void UpdateCoins()                                                   //Update how much coins you have
	{
		if (coins.HighCoins > 0)                                         //if current coins > 0
		{
            textCoins.color = colorSold;                                 //SET text color for coins
		}
		else                                                             //else if current coins <= 0
		{
			textCoins.color = colorSell;                                 //SET text color for coins
			coins.HighCoins = 0;
		}
		textCoins.text = "Coins: $" + coins.HighCoins.ToString();        //SET TEXT but ($)you can change
	}

	void UpdateItem()                                                                 //Update item
	{
		counter = 0;

		foreach (var item in items)                                                 //for all items
		{
			var current = buttons[counter];
			current.imgButton.sprite = item.imgButton;                              //SET image for button
			current.textPrice.text = item.textSell + item.price;                    //SET text for button
			current.transform.parent = parent;
			counter++;
		}
	}

	void UpdateFreeItems()                                     //Update Free Items
	{
		for (int i = 0; i < counter; i++)                       //for all items
		{
			var current = buttons[i];
			if (items[i].isFree == true)                       //if item is free  
			{
				items[i].price = 0;                             //price this item FREE
				PlayerPrefs.SetInt(items[i].keySave + items[i].numeberSave, items[i].saveRoom);   //save this item
			}
		}
	}
}

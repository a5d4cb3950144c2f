/*
 * Holds one player's button and vibration state in public fields that outside code writes and that
 * the engine reads through the getters. Nothing in this class polls a device.
 */
using com.alrania.engine.adapters;
using Microsoft.Xna.Framework;

namespace GameEngine2D.AdapterImpls
{
	internal class InputAdapterImpl : InputAdapter
	{
		public PlayerIndex gamePadIndex;
		
		public bool downButton = false;
		public bool upButton = false;
		public bool leftButton = false;
		public bool rightButton = false;
		
		public bool fireButton1 = false;
		public bool fireButton2 = false;
		public bool fireButton3 = false;
		public bool fireButton4 = false;
		
		public bool startButton = false;
		public bool backButton = false;
		
		public bool shouldVibrate = false;
		public float vibrationStrength = 0f;
		
		public bool getLeftButton ()
		{
			return leftButton;
		}

		public bool getRightButton ()
		{
			return rightButton;
		}

		public bool getUpButton ()
		{
			return upButton;
		}

		public bool getDownButton ()
		{
			return downButton;
		}

		public bool getFireButton1 ()
		{
			return fireButton1;
		}

		public bool getFireButton2 ()
		{
			return fireButton2;
		}

		public bool getFireButton3 ()
		{
			return fireButton3;
		}

		public bool getFireButton4 ()
		{
			return fireButton4;
		}

		public bool getStartButton ()
		{
			return startButton;
		}

		public bool getBackButton ()
		{
			return backButton;
		}

		/// <summary>
		/// Only records the request. Nothing in this class clears shouldVibrate or
		/// vibrationStrength afterwards.
		/// </summary>
		public void vibrate (float strength)
		{
			shouldVibrate = true;
			vibrationStrength = strength;
		}
		
	}
}

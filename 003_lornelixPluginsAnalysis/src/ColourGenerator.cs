/*
 * Builds colour arrays. GenerateColourGradient walks a fixed path between two of the pure colours
 * red, green and blue. The random generators share one seeded Random. When given a key, they
 * remember which colours that key has already received, so the key never gets the same colour
 * twice.
 */
using System;
using System.Collections;
using System.Drawing;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Summary description for ColourGenerator.
	/// </summary>
	public class ColourGenerator
	{
		private ColourGenerator()
		// private constructor, use the static classes only
		{
		}

		public static byte Red = 0, Green = 1, Blue = 2;
		/// <summary>
		/// Total distance the gradient travels in four 255-unit phases: raise the passed-through
		/// channel, drop the start channel, raise the end channel, then drop the passed-through
		/// channel.
		/// </summary>
		public static int Range = 255 * 4; // 255 * Num colours
		public static int Up = 0, Down = 1;

		public static Color[] GenerateColourGradient(Color startColour, Color endColour, int numColours)
		{
			if(startColour == endColour)
			{
				throw new ArgumentException("startColour cannot be the same as endColour");
			}
			if(startColour != Color.Red && startColour != Color.Green && startColour != Color.Blue)
			{
				throw new ArgumentException("startColour must be Red, Green or Blue", "startColour");
			}
			if(endColour != Color.Red && endColour != Color.Green && endColour != Color.Blue)
			{
				throw new ArgumentException("endColour must be Red, Green or Blue", "endColour");
			}
			if(numColours <= 0)
			{
				throw new ArgumentException("numColours must be greater than 0");
			}

			Color[] colours = new Color[numColours];
	
			// A single colour is just the start, and returning here avoids dividing by zero below.
			if(numColours == 1)
			{
				colours[0] = startColour;
				return colours;
			}
			// Integer division spreads Range over the gaps, so for 5 colours step is 1020 / 4 =
			// 255. Above 1021 colours step is 0, and every middle entry keeps the start values.
			int step = Range / (numColours - 1);
			int stepsLeftForStage = step;

			int r = startColour.R, g = startColour.G, b = startColour.B;
			int mostSignificant = -1, middleSignificant = -1, leastSignificant = -1;
			// Holds the start channel, the passed-through channel and the end channel in walk
			// order. The three Significant indices map them back to red, green and blue order for
			// Color.FromArgb.
			int[] colourStages = new int[3];

			if(startColour == Color.Red)
			{
				colourStages[0] = r;
				mostSignificant = 0;
				if(endColour == Color.Blue)
				{
					colourStages[1] = g;
					colourStages[2] = b;
					middleSignificant = 1;
					leastSignificant = 2;
				}
				else
				{
					colourStages[1] = b;
					colourStages[2] = g;
					leastSignificant = 1;
					middleSignificant = 2;
				}
			}
			else if(startColour == Color.Green)
			{
				colourStages[0] = g;
				middleSignificant = 0;
				if(endColour == Color.Red)
				{
					colourStages[1] = b;
					colourStages[2] = r;
					mostSignificant = 2;
					leastSignificant = 1;
				}
				else // must be blue - already checked
				{
					colourStages[1] = r;
					colourStages[2] = b;
					leastSignificant = 2;
					mostSignificant = 1;
				}
			}
			else 
			{
				colourStages[0] = b;
				leastSignificant = 0;
				if(endColour == Color.Red)
				{
					colourStages[1] = g;
					colourStages[2] = r;
					mostSignificant = 2;
					middleSignificant = 1;
				}
				else // must be green - already checked
				{
					colourStages[1] = r;
					colourStages[2] = g;
					middleSignificant = 2;
					mostSignificant = 1;
				}		
			}
			// Trace for Red to Blue with 5 colours: the three steps of 255 give yellow, green and
			// cyan in turn, and the fixed last entry gives blue.
			int curDirection = Up;
			int stageIndex = 1;
			colours[0] = startColour;
			
			for(int i=1;i<numColours-1;i++)
			{	
				stepsLeftForStage = step;	

				// Leftover units after a channel reaches 255 or 0 carry into the next phase within
				// the same step.
				while(stepsLeftForStage > 0)
				{
					if(curDirection == Up)
					{
						int remainingSteps = 255 - colourStages[stageIndex];
						if(stepsLeftForStage > remainingSteps)
						{
							colourStages[stageIndex] = 255;
							stepsLeftForStage -= remainingSteps;
							curDirection = Down;
						}
						else
						{
							colourStages[stageIndex] += stepsLeftForStage;
							stepsLeftForStage = 0;
							if(colourStages[stageIndex] == 255)
							{
								curDirection = Down;
							}
						}
					}
					else
					{
						// Going down lowers the channel before stageIndex. Reaching 0 moves on to
						// raising the next channel.
						int remainingSteps = colourStages[stageIndex - 1];

						if(stepsLeftForStage > remainingSteps)
						{
							colourStages[stageIndex - 1] = 0;
							stepsLeftForStage -= remainingSteps;
							curDirection = Up;
							stageIndex ++;
						}
						else
						{
							colourStages[stageIndex - 1] -= stepsLeftForStage;
							stepsLeftForStage = 0;
							if(colourStages[stageIndex - 1] == 0)
							{
								curDirection = Up;
								stageIndex ++;
							}
						}
					}
				}

				colours[i] = Color.FromArgb(colourStages[mostSignificant], colourStages[middleSignificant], colourStages[leastSignificant]);
			}

			// The last entry is set directly, so the walk itself never needs to reach the end
			// colour.
			colours[numColours - 1] = endColour; 

			return colours; 
		}

		public static Color[] GenerateRandomColours(int numColours)
		{
			return GenerateRandomColours(numColours, null);
		}
		
		public static Color[] GenerateRandomColours(int numColours, object cKey)
		{
			Color[] colours = new Color[numColours];
			for(int i = 0; i < numColours; i++)
			{
				colours[i] = GenerateRandomColour(cKey);
			}			
			return colours;
		}

		public static Color GenerateRandomColour()
		{
			return GenerateRandomColour(null);
		}

		/// <summary>
		/// Fixed seed 1 makes the sequence repeat each time the program starts.
		/// </summary>
		public static Random rand = new Random(1);
		/// <summary>
		/// Maps each key to an ArrayList of the colours already issued for it.
		/// </summary>
		public static Hashtable colourKeys = new Hashtable();

		public static Color GenerateRandomColour(object cKey)
		{

			// Without a key no history is kept, so repeats are possible.
			if(cKey == null)
			{
				return Color.FromArgb(rand.Next(256), rand.Next(256), rand.Next(256));
			}

			ArrayList usedColours = (ArrayList)colourKeys[cKey];
			if(usedColours == null)
			{
				usedColours = new ArrayList();
				colourKeys.Add(cKey, usedColours);
			}
			Color curCol;
			// Redraws until the colour is not in this key's list, then records the chosen colour.
			do
			{
				curCol = Color.FromArgb(rand.Next(256), rand.Next(256), rand.Next(256));
				if(!usedColours.Contains(curCol))
				{
					break;
				}
			}
			while(true);
			usedColours.Add(curCol);
			return curCol;
		}
	}
}

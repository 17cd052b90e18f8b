/*
 * Lays out and draws legend entries: CH_KEY trims and optionally reorders the entries, then picks
 * a bounding box. The box comes from an explicit frame, a named-position flag, coordinates passed
 * by the caller, or a default spot below the plot. Entries are laid out in rows, or in columns
 * when vertical; swatches go into a fresh psb, while texts and entry boxes are collected for a
 * later batch. When shrink-to-fit is on and the layout overflows, the font shrinks by 0.25 and the
 * layout restarts from saved base values. Afterwards it may translate PSB for alignment, draw a
 * frame, then chain the key psb into PSB.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Garvirel
{
	public partial class SharpPlot
	{
		/// <summary>
		/// Kpos, when non-empty, overrides the computed position with an x,y pair. Without keystyle
		/// bit 256 that pair is converted from percent (bit 128) or from data units to plot units.
		/// ch_Kdef is emptied when nothing is drawn.
		/// </summary>
		private void CH_KEY(double[] Kpos)
		{
			// Global, uses data set in Plan (e.g keys if keystyles permits it) and in setup (number of xvalues)
			if (SharpArrays.AndEQ(' ', SharpArrays.Ravel(SharpArrays.Enlist(this.ch_keys))) || SharpArrays.IsEmpty(this.ch_Kdef) || has(this.ch_keystyle, 1024) || this.ch_keylimit == 0)
			{
				// The early exit fires when every key character is blank, there are no
				// definitions, bit 1024 is set or the limit is zero.
				this.ch_Kdef = new KeyDefinition[0];
				return;
			}
			double fontSize = this.ch_keyfontsize;
			bool keyRight = has(this.ch_keystyle, 65536);
			bool keyBottom = has(this.ch_keystyle, 524288);
			bool keyCentre = has(this.ch_keystyle, 32768);
			bool keyMiddle = has(this.ch_keystyle, 262144);
			bool keyTop = has(this.ch_keystyle, 131072);
			bool keyLeft = has(this.ch_keystyle, 16384);
			bool keyRaised = has(this.ch_keystyle, 8192);
			bool vertical = has(this.ch_keystyle, 1);
			bool boxed = has(this.ch_keystyle, 4);
			bool shrinkToFit = has(this.ch_keystyle, 64);
			bool shadowed = has(this.ch_keystyle, 16);
			// Bits 512 and 2048 are inverted: setting them hides markers or turns wrapping off.
			bool showMarkers = !has(this.ch_keystyle, 512);
			bool wrapText = !has(this.ch_keystyle, 2048);
			double footnoteDepth = 0.0;
			bool fixedFrame = false;
			bool translated = false;
			double lineSpacing = CH_LINESPACING(this.ch_keylinespacing, fontSize);
			double gapSpacing = CH_LINESPACING(this.ch_keygap, fontSize);
			double labelDepth;
			// The x label depth is dropped when the y intercept lies above the first y tick and
			// xstyle bit 16777216 is clear. It only matters for the default placement.
			if ((!SharpArrays.IsEmpty(this.ch_yintercept)) && this.ch_yintercept[0] > this.ch_ytickcalc[0] && (!has(this.ch_xstyle, 16777216)))
			{
				labelDepth = 0.0;
			}
			else
			{
				labelDepth = this.ch_xlabeldepth;
			}
			int keyCount;
			// A negative limit means no limit. Otherwise the smallest of limit, text count and
			// definition count wins, so limit 3 with 5 texts and 4 definitions gives 3.
			if (this.ch_keylimit < 0)
			{
				keyCount = SharpArrays.Min(this.ch_keys.Length, this.ch_Kdef.Length);
			}
			else
			{
				keyCount = SharpArrays.Min(this.ch_keylimit, SharpArrays.Min(this.ch_keys.Length, this.ch_Kdef.Length));
			}
			// Reshaping both arrays to keyCount keeps definitions and texts aligned by position.
			KeyDefinition[] keyDefs = (KeyDefinition[])SharpArrays.Reshape(keyCount, this.ch_Kdef);
			string[][] keyTexts = SharpArrays.Reshape(keyCount, this.ch_keys);
			if (!SharpArrays.IsEmpty(this.ch_keyindices))
			{
				// Compress keeps the ch_keyindices values that fall within Range(keyCount), in
				// their given order with duplicates kept; VectorIndex treats them as 1-based.
				int[] selected = SharpArrays.Compress(SharpArrays.MemberOf(this.ch_keyindices, SharpArrays.Range(keyCount)), this.ch_keyindices);
				if (SharpArrays.IsEmpty(selected))
				{
					// With no valid index, nothing is drawn.
					return;
				}
				keyDefs = this.VectorIndex(keyDefs, selected);
				keyTexts = this.VectorIndex(keyTexts, selected);
				keyCount = selected.Length;
			}
			double[] availableArea = this.getAvailableArea();
			double availWidth = availableArea[0];
			double availHeight = availableArea[1];
			if (!SharpArrays.IsEmpty(this.ch_footnote))
			{
				// Footnote depth is its line count times its line spacing; the default placement
				// later raises the key bottom by this.
				footnoteDepth = (double)(split(this.ch_footnote).Length) * CH_LINESPACING(this.ch_footnotelinespacing, this.ch_footnotefontsize);
			}
			// Legend location
			double[] frameBox = new double[]{
				0.0,
				0.0,
				0.0,
				0.0
			};
			// Cloning keeps later edits from changing ch_keyframe itself.
			double[] keyBox = (double[])this.ch_keyframe.Clone();
			// Padding grows when boxed: at fontSize 10, padX is 10 boxed or 2 unboxed, and padY is
			// 8 or 3.
			double padX = fontSize * (0.2 + SharpArrays.Times(boxed, 0.8));
			double padY = fontSize * (0.3 + SharpArrays.Times(boxed, 0.5));
			double wrapWidth = 0.0;
			double xPos;
			double yPos;
			if (SharpArrays.OrNE(keyBox, 0))
			{
				if (has(this.ch_keystyle, 128))
				{
					// With bit 128 the frame is in percent of the area extents, 1-based items 3
					// and 4 less the gutter, cycled to x,y,x,y. For example, {10,20,50,80} with
					// extents 500 and 400 gives {50,80,250,320}.
					keyBox = SharpArrays.Times(0.01, SharpArrays.Times(keyBox, SharpArrays.Reshape(4, SharpArrays.Minus(SharpArrays.Index(this.ch_Area, new int[]{3,4}),
					this.ch_gutter))));
				}
				// Subtracting the margins makes the box relative to the plot origin.
				keyBox = SharpArrays.Minus(keyBox, SharpArrays.Reshape(4, SharpArrays.Join(this.ch_marginleft, this.ch_marginbottom)));
				keyBox = SharpArrays.Plus(keyBox, SharpArrays.Reshape(4, this.ch_keynudge));
				// The 1-based pick {3,1} followed by the minus-reduce gives right minus left, i.e.
				// the box width.
				wrapWidth = SharpArrays.MinusReduce(SharpArrays.Index(keyBox, new int[]{3,1}));
				if (has(this.ch_keystyle, 32))
				{
					frameBox = (double[])keyBox.Clone();
				}
				// fixedFrame blocks the alignment translation after layout.
				fixedFrame = true;
			}
			else
			{
				if (keyTop || keyLeft || keyRight || keyBottom || keyCentre || keyMiddle)
				{
					// This gives position = 3 × row + column, with row = min(2, middle + 2·bottom)
					// and column = min(2, centre + 2·right). Bottom plus right gives 8; top or
					// left alone adds nothing, so top-left is 0.
					int position = SharpArrays.Decode(new int[]{3,3},SharpArrays.Join(SharpArrays.Min(2,
						SharpArrays.Plus(keyMiddle,
						SharpArrays.Times(2,keyBottom))),SharpArrays.Min(2,SharpArrays.Plus(keyCentre,SharpArrays.Times(2,keyRight))
					)));
					wrapWidth = this.ch_Area[2] - this.ch_Area[0] - padX;
					switch (position)
					{
					case 0:
						// Top-left
						xPos = padX - this.ch_marginleft;
						yPos = this.ch_Area[3] - this.ch_Area[1] - (this.ch_marginbottom + padY);
						// Top positions use fontSize as the bottom limit and reach availWidth to
						// the right.
						keyBox = SharpArrays.Join(xPos, SharpArrays.Join(fontSize, SharpArrays.Join(xPos + availWidth, yPos)));
						break;
					case 1:
						// Edge-North
						xPos = 0.5 * (this.ch_Area[2] - this.ch_Area[0]) - this.ch_marginleft;
						yPos = this.ch_Area[3] - this.ch_Area[1] - (this.ch_marginbottom + padY);
						keyBox = SharpArrays.Join(xPos, SharpArrays.Join(fontSize, SharpArrays.Join(xPos + availWidth, yPos)));
						break;
					case 2:
						// Top-right
						xPos = this.ch_Area[2] - this.ch_Area[0] - (this.ch_marginleft + padX);
						yPos = this.ch_Area[3] - this.ch_Area[1] - (this.ch_marginbottom + padY);
						keyBox = SharpArrays.Join(xPos, SharpArrays.Join(fontSize, SharpArrays.Join(xPos + availWidth, yPos)));
						// A right-aligned key is later shifted left by its own width, so it may
						// only wrap within the space left of xPos.
						wrapWidth = keyBox[0] - padX;
						break;
					case 3:
						// Edge-west
						xPos = padX - this.ch_marginleft;
						yPos = 0.5 * (this.ch_Area[3] - this.ch_Area[1]) - this.ch_marginbottom;
						keyBox = SharpArrays.Join(xPos, SharpArrays.Join(yPos - availHeight, SharpArrays.Join(this.ch_Area[2] - fontSize, yPos)));
						break;
					case 4:
						// Centred
						xPos = 0.5 * (this.ch_Area[2] - this.ch_Area[0]) - this.ch_marginleft;
						yPos = 0.5 * (this.ch_Area[3] - this.ch_Area[1]) - this.ch_marginbottom;
						keyBox = SharpArrays.Join(xPos, SharpArrays.Join(yPos - availHeight, SharpArrays.Join(xPos + availWidth, yPos)));
						// A centred key spans the available width less four paddings.
						wrapWidth = availWidth - 4.0 * padX;
						break;
					case 5:
						// Edge-east
						xPos = this.ch_Area[2] - this.ch_Area[0] - (this.ch_marginleft + padX);
						yPos = 0.5 * (this.ch_Area[3] - this.ch_Area[1]) - this.ch_marginbottom;
						keyBox = SharpArrays.Join(xPos, SharpArrays.Join(yPos - availHeight, SharpArrays.Join(xPos + availWidth, yPos)));
						wrapWidth = keyBox[0] - padX;
						break;
					case 6:
						// Bottom-left
						xPos = padX - this.ch_marginleft;
						yPos = fontSize + (padY - this.ch_marginbottom);
						keyBox = SharpArrays.Join(xPos, SharpArrays.Join(yPos - availHeight, SharpArrays.Join(xPos + availWidth, yPos)));
						break;
					case 7:
						// Edge-south
						xPos = 0.5 * (this.ch_Area[2] - this.ch_Area[0]) - this.ch_marginleft;
						yPos = fontSize + (padY - this.ch_marginbottom);
						keyBox = SharpArrays.Join(xPos, SharpArrays.Join(yPos - availHeight, SharpArrays.Join(xPos + availWidth, yPos)));
						break;
					case 8:
						// Bottom-right
						xPos = this.ch_Area[2] - this.ch_Area[0] - (this.ch_marginleft + padX);
						yPos = fontSize + (padY - this.ch_marginbottom);
						keyBox = SharpArrays.Join(xPos, SharpArrays.Join(yPos - availHeight, SharpArrays.Join(xPos + availWidth, yPos)));
						break;
					}
				}
				else
				{
					// The default spot is below the plot. The frame offset applies only with
					// framestyle bit 1, and is the gutter plus half the nib rounded down.
					double frameOffset = SharpArrays.Times(has(this.ch_framestyle, 1), this.ch_gutter + SharpArrays.Floor(0.5 * this.ch_framenib));
					// The top sits under the x labels by 8 units, or 12 when boxed; Times(2,
					// boxed) adds 2 to the bottom when boxed.
					keyBox = SharpArrays.Join(this.ch_marginleft, SharpArrays.Join(frameOffset + SharpArrays.Times(2, boxed), SharpArrays.Join(this.ch_Area[2] - this.ch_Area[0] - this.ch_marginright, this.ch_marginbottom - (labelDepth + (8.0 + SharpArrays.Times(4, boxed))))));
					// It is lowered further by 0.6 of the caption font when State exceeds 2, or
					// when a caption exists, xstyle bit 2048 is set and labels take depth.
					if (this.ch_State > 2.0 || (!SharpArrays.IsEmpty(this.ch_xcaption) && has(this.ch_xstyle, 2048) && labelDepth > 0.0))
					{
						keyBox[3] = keyBox[3] - this.ch_xcaptionfontsize * 0.6;
					}
					if (!SharpArrays.IsEmpty(this.ch_xticklen))
					{
						// This lowers the top only by how much 1.2 × the tallest tick exceeds the
						// gap already left. With tick 10 and gap 15, 12 − 15 is clamped to 0.
						keyBox[3] -= SharpArrays.Max(0.0, 1.2 * tallestTick() - (this.ch_marginbottom - keyBox[3]));
					}
					// Unless footnotestyle bit 2 is set, the bottom rises above the footnote
					// lines.
					if (!has(this.ch_footnotestyle, 2))
					{
						keyBox[1] += footnoteDepth;
					}
					// The top never drops below 1.6 caption fonts plus 2 each for boxed and
					// shadowed.
					keyBox[3] = SharpArrays.Max(keyBox[3],
					1.6 * this.ch_xcaptionfontsize + (SharpArrays.Times(2, boxed) + SharpArrays.Times(2, shadowed)));
					if (2.0 <= this.ch_State)
					{
						keyBox = SharpArrays.Minus(keyBox, SharpArrays.Reshape(4, SharpArrays.Join(this.ch_marginleft, this.ch_marginbottom)));
					}
					else
					{
						// Below State 2 only y shifts, by a fixed 14; Reshape gives {0,14,0,14}.
						keyBox = SharpArrays.Minus(keyBox, SharpArrays.Reshape(4, new int[]{0, 14}));
					}
					wrapWidth = SharpArrays.MinusReduce(SharpArrays.Index(keyBox, new int[]{3,1}));
				}
				keyBox = SharpArrays.Plus(keyBox, SharpArrays.Reshape(4, this.ch_keynudge));
				// Here 1-based {4,2} gives the height. If a vertical key has more entries than
				// height/lineSpacing − 4, two columns are expected and the wrap width is halved.
				// For example, 200/12 floors to 16, less 4 is 12, so 13 entries trigger this.
				if (vertical && keyCount > -4 + SharpArrays.Floor(SharpArrays.Divide(SharpArrays.MinusReduce(SharpArrays.Index(keyBox, new int[]{4,2})), lineSpacing)))
				{
					wrapWidth = SharpArrays.Floor(0.5 * wrapWidth) - 8.0 * padX;
				}
			}
			if (!SharpArrays.IsEmpty(Kpos))
			{
				// custom settings if required
				if (!has(this.ch_keystyle, 256))
				{
					if (has(this.ch_keystyle, 128))
					{
						// Percent coordinates scale against the available width and height.
						Kpos = SharpArrays.Times(0.01, SharpArrays.Times(Kpos, SharpArrays.Join(availWidth, availHeight)));
					}
					else
					{
						// On log axes values become log10 first, so subtracting the first tick and
						// scaling lands in plot units.
						if (has(this.ch_xstyle, 32))
						{
							Kpos[0] = SharpArrays.Logarithm(10, Kpos[0]);
						}
						if (has(this.ch_ystyle, 64))
						{
							Kpos[1] = SharpArrays.Logarithm(10, Kpos[1]);
						}
						Kpos = SharpArrays.Minus(Kpos, SharpArrays.Join(SharpArrays.First(this.ch_xtickcalc), SharpArrays.First(this.ch_ytickcalc)));
						Kpos = SharpArrays.Times(Kpos, SharpArrays.Join(this.ch_Xscl, this.ch_Yscl));
					}
				}
				Kpos = SharpArrays.Plus(Kpos, SharpArrays.Reshape(2, this.ch_keynudge));
				// x is capped at two fonts beyond the available width.
				xPos = SharpArrays.Min(Kpos[0], availWidth + 2.0 * fontSize);
				yPos = Kpos[1];
				double rightInset;
				if (this.ch_State > 1.0)
				{
					rightInset = this.ch_marginleft + padX * 2.0;
				}
				else
				{
					rightInset = padX * 2.0;
				}
				double baseY = SharpArrays.Plus(boxed, SharpArrays.Times(2, shadowed)) * (0.2 * fontSize);
				// The bottom sits a small offset under the origin (0.2 font per boxed, 0.4 per
				// shadowed) and the right edge stops short of the area edge.
				keyBox = SharpArrays.Join(xPos, SharpArrays.Join(baseY - this.ch_marginbottom, SharpArrays.Join(this.ch_Area[2] - rightInset, yPos)));
				if (keyRight)
				{
					// A right-aligned key extends left of xPos, so that is the space it may use.
					wrapWidth = xPos - padX;
				}
				else if (keyCentre)
				{
					wrapWidth = availWidth - padX * 2.0;
				}
				else
				{
					wrapWidth = availWidth - (xPos + padX);
				}
				if (keyRight || keyCentre)
				{
					// For alignments applied by translation afterwards, the limits are pushed out
					// by 1000 so the layout never reports overflow on those sides.
					keyBox[2] += 1000.0;
				}
				if (keyBottom || keyMiddle)
				{
					keyBox[1] -= 1000.0;
				}
			}
			else
			{
				xPos = keyBox[0];
				yPos = keyBox[3];
			}
			if (has(this.ch_keystyle, 2))
			{
				// Bit 2 reverses texts and definitions together, keeping them paired.
				keyDefs = (KeyDefinition[])SharpArrays.Reverse(keyDefs);
				keyTexts = SharpArrays.Reverse(keyTexts);
			}
			double topY = yPos;
			double leftX = xPos;
			bool anyLine = false;
			for (int i = 1; i <= keyCount; i++)
			{
				KeyDefinition keyDefinition = keyDefs[i-1];
				if (keyDefinition.Type == 1 && 0 < keyDefinition.Line && (!SharpArrays.IsEmpty(keyTexts[i-1])))
				{
					anyLine = true;
					break;
				}
			}
			double colX;
			double lowestY;
			double rightmostX;
			double colWidth;
			double[,] entryBoxes;
			bool firstEntry;
			double[,] textPositions;
			string[] texts;
			psb keyPsb;
			double[] swatchWidths;
			// The base values are kept because each shrink pass restarts from them.
			double baseWrapWidth = wrapWidth;
			double baseTopY = topY;
			double baseLeftX = leftX;
			while (true)
			{
				yPos = topY = baseTopY;
				xPos = leftX = baseLeftX;
				// A raised key moves its top edge up; otherwise the first baseline drops. keyLeft
				// likewise moves the left edge instead of indenting.
				if (keyRaised)
				{
					topY += fontSize * 1.2;
				}
				else
				{
					yPos -= fontSize * 1.2;
				}
				if (keyLeft)
				{
					leftX -= fontSize;
				}
				else
				{
					xPos += fontSize;
				}
				colX = xPos;
				lowestY = topY;
				rightmostX = leftX;
				colWidth = 0.0;
				entryBoxes = SharpArrays.Reshape(new int[]{0, 4}, 0.0);
				firstEntry = true;
				textPositions = SharpArrays.Reshape(new int[]{0, 2}, 0.0);
				texts = SharpArrays.Reshape(0, new string[]{""});
				// Each pass uses a fresh psb, so drawings from an overflowing pass are discarded.
				keyPsb = new psb();
				swatchWidths = new double[0];

				foreach (KeyDefinition definition in keyDefs)
				{
					swatchWidths = SharpArrays.Join(swatchWidths, definition.IdealWidth(this.PSB, fontSize));
				}
				if (vertical)
				{
					// Vertical keys widen every swatch to the widest, so the texts line up.
					swatchWidths = SharpArrays.Max(swatchWidths, SharpArrays.MaxReduce(swatchWidths));
				}
				// The wrap width leaves room for the widest swatch plus half a font.
				wrapWidth = baseWrapWidth - (0.5 * fontSize + SharpArrays.MaxReduce(swatchWidths));
				bool overflow = false;
				bool finished = false;
				for (int i = 1; i <= keyCount; i++)
				{
					string[] text = (string[])keyTexts[i-1].Clone();
					if (!SharpArrays.IsEmpty(SharpArrays.Enlist(text)))
					{
						bool newColumn = false;
						char[] chars = SharpArrays.Ravel(text[0]);
						// A leading '∧' forces a new row or column and is stripped before
						// formatting.
						if ('∧' == SharpArrays.First(chars))
						{
							newColumn = true;
							text[0] = SharpArrays.Format(SharpArrays.Drop(1, chars));
						}
						if (wrapText)
						{
							text = this.xfmt(this.ch_keyformat, text, this.ch_keyfontid, fontSize, wrapWidth);
						}
						else
						{
							text = this.xfmt(this.ch_keyformat, text, this.ch_keyfontid, fontSize, 0.0);
						}
						// extraLines counts the lines added by wrapping beyond the first.
						int extraLines = -1 + text.Length;
						KeyDefinition keyDefinition = keyDefs[i-1];
						// Type 9 entries are free text at their own position plus the nudge, drawn
						// at once under clipping. They skip the flow, entry boxes and batched
						// text.
						if (keyDefinition.Type == 9)
						{
							keyPsb.cliprect(this.FindCrop(false));
							keyPsb.settext(this.ch_keyfontcolour, fontSize, this.ch_keyfontid);
							this.CH_EFFECTS(keyPsb, "Key");
							xPos = this.ch_keynudge[0] + (keyDefinition.Xpos + 0.4 * fontSize);
							yPos = this.ch_keynudge[1] + (keyDefinition.Ypos - 0.2 * fontSize);
							double[,] textAt = SharpArrays.Laminate(1.5, xPos, SharpArrays.Minus(yPos, SharpArrays.Join(0, SharpArrays.Times(1.1, SharpArrays.Times(fontSize, SharpArrays.Range(extraLines))))));
							keyPsb.ptxt(text, textAt, 0.0, 0, fontSize);
							keyPsb.clipoff();
							continue;
						}
						double swatchWidth = swatchWidths[i-1];
						// The entry width is the measured text width plus the swatch and one font.
						double entryWidth = CH_METRIC(text, fontSize, this.ch_keyfontid, 1.2 * fontSize, this.PSB)[0];
						entryWidth = entryWidth + swatchWidth + fontSize;
						// If even the first entry cannot fit, the loop stops for good when already
						// below the bottom, and otherwise flags overflow so a smaller font is
						// tried.
						if (firstEntry && yPos - lineSpacing * ((double)text.Length - 1.0) < keyBox[1] + 0.4 * fontSize)
						{
							if (yPos < keyBox[1])
							{
								finished = true;
							}
							else
							{
								overflow = true;
							}
							break;
						}
						// A break is taken when forced, for every entry after the first in
						// vertical mode, or when a horizontal entry passes the right edge with a
						// 4-unit allowance.
						if (newColumn || (vertical && !firstEntry) || (!vertical && entryWidth + (colX + 4.0) > keyBox[2]))
						{
							if (vertical)
							{
								yPos -= gapSpacing;
							}
							else
							{
								yPos = lowestY - gapSpacing;
							}
							// Running out of height overflows in horizontal mode. In vertical mode
							// the key starts a new column one widest-entry width to the right,
							// overflowing only past the right edge.
							if (yPos - lineSpacing * (double)extraLines < keyBox[1] + 0.4 * fontSize || (vertical && newColumn))
							{
								if (SharpArrays.EQ(0, vertical))
								{
									overflow = true;
									break;
								}
								xPos += colWidth;
								yPos = topY - 1.2 * lineSpacing;
								colWidth = 0.0;
								if (xPos + entryWidth > keyBox[2])
								{
									overflow = true;
									break;
								}
							}
							// Shrink-to-fit also treats a right-edge overrun as overflow.
							if (shrinkToFit && xPos + entryWidth > keyBox[2])
							{
								overflow = true;
								break;
							}
							colX = xPos;
						}
						// The entry box runs from half a font left of the entry to one font above
						// the baseline and below its last line; CH_MULTISPOT receives these.
						entryBoxes = SharpArrays.JoinFirst(entryBoxes, SharpArrays.Join(colX - 0.5 * fontSize, SharpArrays.Join(yPos - (lineSpacing * (double)extraLines + 0.3 * fontSize), SharpArrays.Join(colX + (entryWidth - 0.5 * fontSize), yPos + fontSize))));
						int[] effect = keyDefinition.Effect;
						double markerBottom = yPos;
						double[] anchor;
						double[] extent;
						double[] markerSize;
						double[,] points;
						switch (keyDefinition.Type)
						{
						case 1:
						{
							// The marker scale is at least 1.
							double markerScale = SharpArrays.Max(1, keyDefinition.ScaledBy);
							anchor = SharpArrays.Join(colX, yPos + 0.3 * fontSize);
							if (keyDefinition.Line != 0 || (vertical && anyLine))
							{
								// The two-point segment spans swatchWidth at 0.3 font above the
								// baseline.
								points = SharpArrays.ReverseFirst(SharpArrays.Reshape(new int[]{2, 2},
									SharpArrays.Join(anchor, SharpArrays.Plus(anchor, SharpArrays.Join(swatchWidth, 0)))
								));
								if (0 < keyDefinition.Line)
								{
									keyPsb.note("Key - Line");
									keyPsb.newpath();
									keyPsb.pL(points, keyDefinition.Color, keyDefinition.Line, keyDefinition.Nib, effect, false);
									keyPsb.stroke();
								}
								if (0 < keyDefinition.Marker)
								{
									if (showMarkers)
									{
										points = SharpArrays.Reshape(new int[]{1, 3}, SharpArrays.Join(markerScale, SharpArrays.Plus(anchor, SharpArrays.Times(0.5, SharpArrays.Join(swatchWidth, 0)))));
										// Markers above 64 are measured by PSB. A smaller marker
										// scaled above 0.4 font shifts the marker and this
										// baseline down by its scale, and markerBottom tracks its
										// lowest extent.
										if (keyDefinition.Marker > 64)
										{
											markerSize = this.PSB.GetMarkerSize(keyDefinition.Marker);
											markerBottom = points[0, 2] - 0.5 * markerSize[1];
										}
										else if (markerScale > 0.4 * fontSize)
										{
											points[0, 2] = points[0, 2] - markerScale;
											yPos = yPos - markerScale;
											markerBottom = points[0, 2] - markerScale * 2.0;
										}
										keyPsb.note("... and Marker");
										keyPsb.pM(points, keyDefinition.Color, keyDefinition.Marker, keyDefinition.Halo, keyDefinition.Nib, effect, false);
									}
								}
							}
							else
							{
								if (keyDefinition.Marker > 64)
								{
									markerSize = this.PSB.GetMarkerSize(keyDefinition.Marker);
									// Large marker-only swatches widen the entry by half the
									// scaled marker width and move the marker right by two thirds
									// of that.
									double markerHalf = SharpArrays.Max(0, 0.5 * (markerSize[0] * markerScale));
									entryWidth = entryWidth + markerHalf;
									anchor[0] = anchor[0] + 0.66 * markerHalf;
									markerBottom = anchor[1] - 0.5 * markerSize[1];
								}
								points = SharpArrays.Reshape(new int[]{1, 3}, SharpArrays.Join(markerScale, SharpArrays.Plus(anchor, SharpArrays.Times(0.5, SharpArrays.Join(swatchWidth, 0)))));
								keyPsb.note("Key - marker only");
								keyPsb.pM(points, keyDefinition.Color, keyDefinition.Marker, keyDefinition.Halo, keyDefinition.Nib, effect, false);
							}
							break;
						}
						case 2:
							// The bar swatch is swatchWidth wide and 0.7 font tall; edged bars get
							// a 0.4 outline.
							extent = SharpArrays.Join(swatchWidth, 0.7 * fontSize);
							anchor = SharpArrays.Join(colX, yPos);
							points = SharpArrays.Reshape(new int[]{1, 4}, SharpArrays.Join(anchor, SharpArrays.Plus(anchor, extent)));
							if (keyDefinition.Edged)
							{
								keyPsb.note("Bar key (edged)");
								keyPsb.pB(points, keyDefinition.Color, keyDefinition.Pattern, 0.4, effect);
							}
							else
							{
								keyPsb.note("Bar key (unedged)");
								keyPsb.pB(points, keyDefinition.Color, keyDefinition.Pattern, 0.0, effect);
							}
							break;
						case 3:
							extent = SharpArrays.Join(swatchWidth, 0.7 * fontSize);
							anchor = SharpArrays.Join(colX, yPos);
							// The four points step from 0.8 height down to 0.2 height at the
							// swatch midpoint.
							points = SharpArrays.Reshape(new int[]{4, 2},
							SharpArrays.Join(SharpArrays.Plus(anchor, SharpArrays.Times(extent, new double[]{0.0, 0.8})),
								SharpArrays.Join(SharpArrays.Plus(anchor, SharpArrays.Times(extent, new double[]{0.5, 0.8})),
									SharpArrays.Join(SharpArrays.Plus(anchor, SharpArrays.Times(extent, new double[]{0.5, 0.2})),
										SharpArrays.Plus(anchor, SharpArrays.Times(extent, new double[]{1.0, 0.2}))
									)
								)
							)
							);
							keyPsb.note("Stepped key");
							keyPsb.setsquare(true);
							keyPsb.newpath();
							keyPsb.pL(points, keyDefinition.Color, keyDefinition.Line, keyDefinition.Nib, keyDefinition.Effect, true);
							keyPsb.stroke();
							break;
						}
						// Baselines for the entry's lines are spaced by lineSpacing.
						double[] lineYs = SharpArrays.Minus(yPos, SharpArrays.Join(0, SharpArrays.Times(lineSpacing, SharpArrays.Range(extraLines))));
						texts = SharpArrays.Join(texts, text);
						textPositions = SharpArrays.JoinFirst(textPositions, SharpArrays.Laminate(1.5, colX + (swatchWidth + 0.5 * fontSize), lineYs));
						// Each entry advances the column by its width plus 0.4 font, while
						// rightmost, lowest and column width are updated; vertical entries start
						// below the previous one's lowest point.
						entryWidth = entryWidth + fontSize * 0.4;
						colX = colX + entryWidth;
						rightmostX = SharpArrays.Max(rightmostX, colX);
						lowestY = SharpArrays.Min(lowestY, SharpArrays.MinReduce(SharpArrays.Join(lineYs, markerBottom)));
						colWidth = SharpArrays.Max(colWidth, entryWidth);
						if (vertical)
						{
							yPos = SharpArrays.MinReduce(SharpArrays.Join(lineYs, markerBottom));
						}
						firstEntry = false;
					}
				}
				// The loop ends on a fit or a hopeless first entry, or when shrink-to-fit is off
				// or the font is below 3; otherwise the next pass is 0.25 smaller.
				if (finished || !overflow)
				{
					break;
				}
				if (!shrinkToFit || !(fontSize >= 3.0))
				{
					break;
				}
				fontSize -= 0.25;
				lineSpacing = CH_LINESPACING(this.ch_keylinespacing, fontSize);
				gapSpacing = CH_LINESPACING(this.ch_keygap, fontSize);
			}
			if (!fixedFrame)
			{
				// After measurement the key is aligned: right shifts it left by its full width and
				// centre by half. Bottom raises it by its height plus half a font and middle by
				// half that. For example, leftX 100 and rightmostX 180 right-aligned gives −80.
				// gsave pairs with the grestore at the end.
				if (keyRight || keyBottom || keyCentre || keyMiddle)
				{
					this.PSB.gsave();
					double shiftX = 0.0;
					double shiftY = 0.0;
					translated = true;
					if (keyRight)
					{
						shiftX = SharpArrays.Negate(rightmostX - leftX);
					}
					else if (keyCentre)
					{
						shiftX = -(0.5 * (rightmostX - leftX));
					}
					if (keyBottom)
					{
						shiftY = topY - lowestY + 0.5 * fontSize;
					}
					else if (keyMiddle)
					{
						shiftY = 0.5 * (topY - lowestY + 0.5 * fontSize);
					}
					this.PSB.note("bump key");
					this.PSB.translate(shiftX, shiftY);
				}
			}
			if (boxed)
			{
				// Without an explicit frame, the box wraps the content extents, with the bottom
				// extended by half a font.
				if (SharpArrays.AndEQ(frameBox, 0) && leftX != rightmostX)
				{
					frameBox = SharpArrays.Plus(new double[]{leftX, lowestY, rightmostX, topY
					}, SharpArrays.Times(fontSize, new double[]{0.0, -0.5, 0.0, 0.0}));
				}
				if (SharpArrays.OrNE(frameBox, 0))
				{
					// Rounded corners appear only with bit 8 and are capped at 6. The shadow
					// offset grows with the fourth root of the nib, at least 2.5 and −2.
					double corner = SharpArrays.Min(6, fontSize * 0.5);
					corner = SharpArrays.Times(corner, has(this.ch_keystyle, 8));
					double shadowX = 2.5 * SharpArrays.Max(1, SharpArrays.Power(this.ch_keynib, 0.25));
					double shadowY = -2.0 * SharpArrays.Max(1, SharpArrays.Power(this.ch_keynib, 0.25));
					this.PSB.setshadow(shadowX, shadowY, 0.5);
					this.PSB.Flowbox(frameBox, Color.Black, 0, this.ch_keynib, corner, this.ch_keycolour, this.ch_keypattern, shadowed);
				}
			}
			// The frame goes onto PSB before keyPsb is chained, so it precedes the key contents in
			// PSB's output.
			this.CH_MULTISPOT(keyPsb, entryBoxes, "Key");
			if (!SharpArrays.IsEmpty(texts))
			{
				keyPsb.settext(this.ch_keyfontcolour, fontSize, this.ch_keyfontid);
				this.CH_EFFECTS(keyPsb, "Key");
				keyPsb.ptxt(texts, textPositions, 0.0, 0, fontSize);
			}
			this.PSB.Chain(keyPsb);
			if (translated)
			{
				this.PSB.grestore();
			}
		}
		/// <summary>
		/// Indices are 1-based; duplicates repeat and the order follows inx. An index outside the
		/// target throws IndexOutOfRangeException.
		/// </summary>
		private KeyDefinition[] VectorIndex(KeyDefinition[] target, int[] inx)
		{
			// Reshape a out-of-sequence vector of objects
			KeyDefinition[] result = new KeyDefinition[inx.Length];
			for (int i = 0; i < inx.Length; i ++)
			{
				result[i] = target[inx[i] - 1];
			}
			return result;
		}

		/// <summary>
		/// The inner arrays are assigned by reference, so the result shares them with target.
		/// </summary>
		private string[][] VectorIndex(string[][] target, int[] inx)
		{
			// Reshape a out-of-sequence vector of string arrays
			string[][] result = new string[inx.Length][];
			for (int i = 0; i < inx.Length; i ++)
			{
				result[i] = target[inx[i] - 1];
			}
			return result;
		}
	}
}

/*
 * Decodes the Huffman-coded literal/length and distance symbols of one DEFLATE block and writes
 * the resulting bytes into s.ABAAAB, which is used as a circular window. init stores the root
 * tables and their bit widths. After that, each proc call copies the input position from z and the
 * bit and output positions from s into locals, steps through the mode state machine until input or
 * window space runs out, then writes the locals back and returns what s.inflate_flush returns.
 * When at least 258 bytes of window space and 10 input bytes are free, proc hands off to
 * inflate_fast, which decodes in a tight loop without per-byte input checks. Both methods read
 * tables stored as triples of ints: an operation word, the number of bits the code used, and a
 * value or sub-table offset.
 */
using System;

namespace Org.BouncyCastle.Utilities.Zlib
{
	internal sealed class InfCodes
	{
		/// <summary>
		/// Entry n keeps the low n bits, e.g. InflateMask[5] is 31. Any bit count used as an index
		/// here must lie between 0 and 16.
		/// </summary>
		private static readonly int[] InflateMask = new int[]
		{
			0,
			1,
			3,
			7,
			15,
			31,
			63,
			127,
			255,
			511,
			1023,
			2047,
			4095,
			8191,
			16383,
			32767,
			65535
		};

		/// <summary>
		/// zlib status codes; both decoders return them, and proc passes them as r to
		/// s.inflate_flush.
		/// </summary>
		private const int Z_OK = 0;

		private const int Z_STREAM_END = 1;

		private const int Z_NEED_DICT = 2;

		private const int Z_ERRNO = -1;

		private const int Z_STREAM_ERROR = -2;

		private const int Z_DATA_ERROR = -3;

		private const int Z_MEM_ERROR = -4;

		private const int Z_BUF_ERROR = -5;

		private const int Z_VERSION_ERROR = -6;

		/// <summary>
		/// proc states: START chooses the fast or bitwise path, LEN/LENEXT read a length code and
		/// its extra bits, DIST/DISTEXT do the same for distances, COPY and LIT write output, WASH
		/// and END finish the block, BADCODE reports bad data.
		/// </summary>
		private const int START = 0;

		private const int LEN = 1;

		private const int LENEXT = 2;

		private const int DIST = 3;

		private const int DISTEXT = 4;

		private const int COPY = 5;

		private const int LIT = 6;

		private const int WASH = 7;

		private const int END = 8;

		private const int BADCODE = 9;

		/// <summary>
		/// Kept across proc calls so decoding resumes mid-symbol after input or window space ran
		/// out.
		/// </summary>
		private int mode;

		/// <summary>
		/// Bytes still to copy for the current match: the length base plus extra bits, counted down
		/// in COPY.
		/// </summary>
		private int len;

		/// <summary>
		/// Table being walked (ltree or dtree); with treeIndex, an entry is found at (treeIndex +
		/// peeked bits) * 3.
		/// </summary>
		private int[] tree;

		private int treeIndex;

		/// <summary>
		/// Bits to peek for the next lookup: lbits or dbits at a root, or the sub-table width taken
		/// from an entry.
		/// </summary>
		private int need;

		private int lit;

		/// <summary>
		/// Extra-bit count, taken from the low four bits of a length or distance entry.
		/// </summary>
		private int bitsToGet;

		/// <summary>
		/// How far back from outIndex the current match starts: distance base plus extra bits.
		/// </summary>
		private int dist;

		private byte lbits;

		private byte dbits;

		private int[] ltree;

		private int ltreeIndex;

		private int[] dtree;

		private int dtreeIndex;

		internal InfCodes()
		{
		}

		/// <summary>
		/// Must run before proc for each block; it resets mode to START so no partial symbol
		/// carries over. tree is cleared here and START sets it before any lookup.
		/// </summary>
		internal void init(int bl, int bd, int[] tl, int tlIndex, int[] td, int tdIndex, ZStream z)
		{
			mode = START;
			lbits = (byte)bl;
			dbits = (byte)bd;
			ltree = tl;
			ltreeIndex = tlIndex;
			dtree = td;
			dtreeIndex = tdIndex;
			tree = null;
		}

		/// <summary>
		/// r is the caller's status and is passed to every inflate_flush call. It becomes Z_OK once
		/// an input byte is taken, so a call that makes no progress passes the incoming r through.
		/// </summary>
		internal int proc(InfBlocks s, ZStream z, int r)
		{
			int needBits;
			int tableIndex;
			int entry;
			// Work on local copies; each return writes them back, and total_in grows by the bytes
			// consumed since this call began.
			int inIndex = z.next_in_index;
			int inAvail = z.avail_in;
			int bitBuffer = s.AAAAAB;
			int bitCount = s.BBBBB;
			int outIndex = s.BABAAB;
			// Free window space: up to one short of s.AABAAB when it lies ahead, otherwise up to
			// s.BBAAAB. With s.BBAAAB 100 and s.AABAAB 30, outIndex 10 gives 19 and outIndex 40
			// gives 60.
			int outAvail = (outIndex < s.AABAAB) ? (s.AABAAB - outIndex - 1) : (s.BBAAAB - outIndex);
			while (true)
			{
				switch (mode)
				{
				case START:
					// 258 is the longest DEFLATE match, so the fast path can write a whole match
					// unchecked; 10 input bytes leave room for the bytes it reads per symbol.
					if (outAvail >= 258 && inAvail >= 10)
					{
						s.AAAAAB = bitBuffer;
						s.BBBBB = bitCount;
						z.avail_in = inAvail;
						z.total_in += inIndex - z.next_in_index;
						z.next_in_index = inIndex;
						s.BABAAB = outIndex;
						// Locals are stored before this call and reloaded after it, because
						// inflate_fast works on the values held in z and s.
						r = inflate_fast(lbits, dbits, ltree, ltreeIndex, dtree, dtreeIndex, s, z);
						inIndex = z.next_in_index;
						inAvail = z.avail_in;
						bitBuffer = s.AAAAAB;
						bitCount = s.BBBBB;
						outIndex = s.BABAAB;
						outAvail = (outIndex < s.AABAAB) ? (s.AABAAB - outIndex - 1) : (s.BBAAAB - outIndex);
						// Stream end goes to WASH to hand back unused bytes and flush; any other
						// non-OK status becomes BADCODE.
						if (r != Z_OK)
						{
							mode = (r == Z_STREAM_END) ? WASH : BADCODE;
							break;
						}
					}
					// Also reached when the fast path returned Z_OK because space or input fell
					// below its margins; decode the next symbol bit by bit from the root table.
					need = lbits;
					tree = ltree;
					treeIndex = ltreeIndex;
					mode = LEN;
					goto case LEN;
				case LEN:
					needBits = need;
					// Pull whole bytes into the buffer, least significant bit first. If input runs
					// out, state is saved and proc returns, so the next call resumes in this mode.
					while (bitCount < needBits)
					{
						if (inAvail != 0)
						{
							r = Z_OK;
						}
						else
						{
							s.AAAAAB = bitBuffer;
							s.BBBBB = bitCount;
							z.avail_in = inAvail;
							z.total_in += inIndex - z.next_in_index;
							z.next_in_index = inIndex;
							s.BABAAB = outIndex;
							return s.inflate_flush(z, r);
						}
						inAvail--;
						bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
						bitCount += 8;
					}
					// Peek need bits as a table index, then drop only the bits the entry says the
					// code used. E.g. need 9, bits 0x1A3 and treeIndex 0 read ints 1257 to 1259.
					tableIndex = (treeIndex + (bitBuffer & InflateMask[needBits])) * 3;
					bitBuffer >>= tree[tableIndex + 1];
					bitCount -= tree[tableIndex + 1];
					entry = tree[tableIndex];
					// Operation word 0 is a literal whose byte is the third int.
					if (entry == 0)
					{
						lit = tree[tableIndex + 2];
						mode = LIT;
					}
					else if ((entry & 16) != 0)
					{
						// Bit 16 marks a length base, with the extra-bit count in the low four
						// bits.
						bitsToGet = entry & 15;
						len = tree[tableIndex + 2];
						mode = LENEXT;
					}
					else if ((entry & 64) == 0)
					{
						// Neither bit 16 nor bit 64: the word is a sub-table width and the third
						// int its offset from this entry, so LEN runs again with the new need.
						need = entry;
						treeIndex = tableIndex / 3 + tree[tableIndex + 2];
					}
					else if ((entry & 32) != 0)
					{
						// Bits 64 and 32 together mark the end of the block.
						mode = WASH;
					}
					else
					{
						// Bit 64 alone is an invalid code; state is saved with Z_DATA_ERROR.
						mode = BADCODE;
						z.msg = "invalid literal/length code";
						r = Z_DATA_ERROR;
						s.AAAAAB = bitBuffer;
						s.BBBBB = bitCount;
						z.avail_in = inAvail;
						z.total_in += inIndex - z.next_in_index;
						z.next_in_index = inIndex;
						s.BABAAB = outIndex;
						return s.inflate_flush(z, r);
					}
					break;
				case LENEXT:
					needBits = bitsToGet;
					while (bitCount < needBits)
					{
						if (inAvail != 0)
						{
							r = Z_OK;
						}
						else
						{
							s.AAAAAB = bitBuffer;
							s.BBBBB = bitCount;
							z.avail_in = inAvail;
							z.total_in += inIndex - z.next_in_index;
							z.next_in_index = inIndex;
							s.BABAAB = outIndex;
							return s.inflate_flush(z, r);
						}
						inAvail--;
						bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
						bitCount += 8;
					}
					// Add the extra bits to the length base, then switch to the distance tree's
					// root.
					len += bitBuffer & InflateMask[needBits];
					bitBuffer >>= needBits;
					bitCount -= needBits;
					need = dbits;
					tree = dtree;
					treeIndex = dtreeIndex;
					mode = DIST;
					goto case DIST;
				case DIST:
					needBits = need;
					while (bitCount < needBits)
					{
						if (inAvail != 0)
						{
							r = Z_OK;
						}
						else
						{
							s.AAAAAB = bitBuffer;
							s.BBBBB = bitCount;
							z.avail_in = inAvail;
							z.total_in += inIndex - z.next_in_index;
							z.next_in_index = inIndex;
							s.BABAAB = outIndex;
							return s.inflate_flush(z, r);
						}
						inAvail--;
						bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
						bitCount += 8;
					}
					// Same lookup as in LEN, but on the distance tree; it has no literal or
					// end-of-block case.
					tableIndex = (treeIndex + (bitBuffer & InflateMask[needBits])) * 3;
					bitBuffer >>= tree[tableIndex + 1];
					bitCount -= tree[tableIndex + 1];
					entry = tree[tableIndex];
					if ((entry & 16) != 0)
					{
						bitsToGet = entry & 15;
						dist = tree[tableIndex + 2];
						mode = DISTEXT;
					}
					else if ((entry & 64) == 0)
					{
						need = entry;
						treeIndex = tableIndex / 3 + tree[tableIndex + 2];
					}
					else
					{
						mode = BADCODE;
						z.msg = "invalid distance code";
						r = Z_DATA_ERROR;
						s.AAAAAB = bitBuffer;
						s.BBBBB = bitCount;
						z.avail_in = inAvail;
						z.total_in += inIndex - z.next_in_index;
						z.next_in_index = inIndex;
						s.BABAAB = outIndex;
						return s.inflate_flush(z, r);
					}
					break;
				case DISTEXT:
					needBits = bitsToGet;
					while (bitCount < needBits)
					{
						if (inAvail != 0)
						{
							r = Z_OK;
						}
						else
						{
							s.AAAAAB = bitBuffer;
							s.BBBBB = bitCount;
							z.avail_in = inAvail;
							z.total_in += inIndex - z.next_in_index;
							z.next_in_index = inIndex;
							s.BABAAB = outIndex;
							return s.inflate_flush(z, r);
						}
						inAvail--;
						bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
						bitCount += 8;
					}
					// Add the extra bits to the distance base, then fall through to copying the
					// match.
					dist += bitBuffer & InflateMask[needBits];
					bitBuffer >>= needBits;
					bitCount -= needBits;
					mode = COPY;
					goto case COPY;
				case COPY:
					// Wrap the match source back into the window; e.g. outIndex 5, dist 20 and
					// s.BBAAAB 100 give from 85.
					int from = outIndex - dist;
					while (from < 0)
					{
						from += s.BBAAAB;
					}
					while (len != 0)
					{
						if (outAvail == 0)
						{
							// When the write position sits at s.BBAAAB and s.AABAAB is non-zero,
							// wrapping to 0 gives space before s.AABAAB.
							if (outIndex == s.BBAAAB && s.AABAAB != 0)
							{
								outIndex = 0;
								outAvail = (outIndex < s.AABAAB) ? (s.AABAAB - outIndex - 1) : (s.BBAAAB - outIndex);
							}
							// Still full: flush, reload and wrap again. If no space appears, save
							// state and return with len left, so COPY resumes on the next call.
							if (outAvail == 0)
							{
								s.BABAAB = outIndex;
								r = s.inflate_flush(z, r);
								outIndex = s.BABAAB;
								outAvail = (outIndex < s.AABAAB) ? (s.AABAAB - outIndex - 1) : (s.BBAAAB - outIndex);
								if (outIndex == s.BBAAAB && s.AABAAB != 0)
								{
									outIndex = 0;
									outAvail = (outIndex < s.AABAAB) ? (s.AABAAB - outIndex - 1) : (s.BBAAAB - outIndex);
								}
								if (outAvail == 0)
								{
									s.AAAAAB = bitBuffer;
									s.BBBBB = bitCount;
									z.avail_in = inAvail;
									z.total_in += inIndex - z.next_in_index;
									z.next_in_index = inIndex;
									s.BABAAB = outIndex;
									return s.inflate_flush(z, r);
								}
							}
						}
						// Copying byte by byte lets a match overlap its own output, e.g. dist 1
						// repeats one byte len times.
						s.ABAAAB[outIndex++] = s.ABAAAB[from++];
						outAvail--;
						if (from == s.BBAAAB)
						{
							from = 0;
						}
						len--;
					}
					mode = START;
					break;
				case LIT:
					// Same space handling as in COPY before writing one literal.
					if (outAvail == 0)
					{
						if (outIndex == s.BBAAAB && s.AABAAB != 0)
						{
							outIndex = 0;
							outAvail = (outIndex < s.AABAAB) ? (s.AABAAB - outIndex - 1) : (s.BBAAAB - outIndex);
						}
						if (outAvail == 0)
						{
							s.BABAAB = outIndex;
							r = s.inflate_flush(z, r);
							outIndex = s.BABAAB;
							outAvail = (outIndex < s.AABAAB) ? (s.AABAAB - outIndex - 1) : (s.BBAAAB - outIndex);
							if (outIndex == s.BBAAAB && s.AABAAB != 0)
							{
								outIndex = 0;
								outAvail = (outIndex < s.AABAAB) ? (s.AABAAB - outIndex - 1) : (s.BBAAAB - outIndex);
							}
							if (outAvail == 0)
							{
								s.AAAAAB = bitBuffer;
								s.BBBBB = bitCount;
								z.avail_in = inAvail;
								z.total_in += inIndex - z.next_in_index;
								z.next_in_index = inIndex;
								s.BABAAB = outIndex;
								return s.inflate_flush(z, r);
							}
						}
					}
					r = Z_OK;
					s.ABAAAB[outIndex++] = (byte)lit;
					outAvail--;
					mode = START;
					break;
				case WASH:
					// A whole unused byte left in the bit buffer is given back to the input by
					// stepping inIndex back.
					if (bitCount > 7)
					{
						bitCount -= 8;
						inAvail++;
						inIndex--;
					}
					s.BABAAB = outIndex;
					r = s.inflate_flush(z, r);
					outIndex = s.BABAAB;
					outAvail = (outIndex < s.AABAAB) ? (s.AABAAB - outIndex - 1) : (s.BBAAAB - outIndex);
					// While s.AABAAB differs from the flushed write position, proc returns in WASH
					// and repeats the flush on the next call; it reaches END only once they match.
					if (s.AABAAB != s.BABAAB)
					{
						s.AAAAAB = bitBuffer;
						s.BBBBB = bitCount;
						z.avail_in = inAvail;
						z.total_in += inIndex - z.next_in_index;
						z.next_in_index = inIndex;
						s.BABAAB = outIndex;
						return s.inflate_flush(z, r);
					}
					mode = END;
					goto case END;
				case END:
					r = Z_STREAM_END;
					s.AAAAAB = bitBuffer;
					s.BBBBB = bitCount;
					z.avail_in = inAvail;
					z.total_in += inIndex - z.next_in_index;
					z.next_in_index = inIndex;
					s.BABAAB = outIndex;
					return s.inflate_flush(z, r);
				// mode stays BADCODE, so later calls report Z_DATA_ERROR again.
				case BADCODE:
					r = Z_DATA_ERROR;
					s.AAAAAB = bitBuffer;
					s.BBBBB = bitCount;
					z.avail_in = inAvail;
					z.total_in += inIndex - z.next_in_index;
					z.next_in_index = inIndex;
					s.BABAAB = outIndex;
					return s.inflate_flush(z, r);
				// Any other mode value yields Z_STREAM_ERROR.
				default:
					r = Z_STREAM_ERROR;
					s.AAAAAB = bitBuffer;
					s.BBBBB = bitCount;
					z.avail_in = inAvail;
					z.total_in += inIndex - z.next_in_index;
					z.next_in_index = inIndex;
					s.BABAAB = outIndex;
					return s.inflate_flush(z, r);
				}
			}
		}

		internal void free(ZStream z)
		{
		}

		/// <summary>
		/// Runs only when the caller has checked the input and space margins, and it repeats while
		/// they still hold. It returns Z_OK, Z_STREAM_END or Z_DATA_ERROR after handing back whole
		/// unused bytes and writing positions to z and s.
		/// </summary>
		internal int inflate_fast(int bl, int bd, int[] tl, int tlIndex, int[] td, int tdIndex, InfBlocks s, ZStream z)
		{
			int index;
			int[] table;
			int tableBase;
			int entry;
			int inIndex = z.next_in_index;
			int inAvail = z.avail_in;
			int bitBuffer = s.AAAAAB;
			int bitCount = s.BBBBB;
			int outIndex = s.BABAAB;
			int outAvail = (outIndex < s.AABAAB) ? (s.AABAAB - outIndex - 1) : (s.BBAAAB - outIndex);
			// Masks for the root-table indexes, from the widths bl and bd.
			int lengthMask = InflateMask[bl];
			int distanceMask = InflateMask[bd];
			int count;
			do
			{
				// Top up to at least 20 bits before the literal/length lookup.
				while (bitCount < 20)
				{
					inAvail--;
					bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
					bitCount += 8;
				}
				index = bitBuffer & lengthMask;
				table = tl;
				tableBase = tlIndex;
				int distance;
				int from;
				int pos = (tableBase + index) * 3;
				// A literal found in the root table takes the short path.
				if ((entry = table[pos]) == 0)
				{
					bitBuffer >>= table[pos + 1];
					bitCount -= table[pos + 1];
					s.ABAAAB[outIndex++] = (byte)table[pos + 2];
					outAvail--;
				}
				else
				{
					// Walk sub-tables until a literal, length, end-of-block or invalid entry; each
					// step first drops the bits of the entry just read.
					while (true)
					{
						bitBuffer >>= table[pos + 1];
						bitCount -= table[pos + 1];
						if ((entry & 16) != 0)
						{
							entry &= 15;
							// Match length is the base plus extra bits.
							count = table[pos + 2] + (bitBuffer & InflateMask[entry]);
							bitBuffer >>= entry;
							bitCount -= entry;
							// Top up to at least 15 bits for the distance lookup.
							while (bitCount < 15)
							{
								inAvail--;
								bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
								bitCount += 8;
							}
							index = bitBuffer & distanceMask;
							table = td;
							tableBase = tdIndex;
							pos = (tableBase + index) * 3;
							entry = table[pos];
							while (true)
							{
								bitBuffer >>= table[pos + 1];
								bitCount -= table[pos + 1];
								if ((entry & 16) != 0)
								{
									entry &= 15;
									while (bitCount < entry)
									{
										inAvail--;
										bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
										bitCount += 8;
									}
									// Extra distance bits get their own top-up above, since the
									// bits left may be too few.
									distance = table[pos + 2] + (bitBuffer & InflateMask[entry]);
									bitBuffer >>= entry;
									bitCount -= entry;
									// Window space is charged for the whole match at once.
									outAvail -= count;
									// The source lies behind outIndex without wrapping. Two bytes
									// are copied here and the rest below, since a DEFLATE match is
									// at least 3 long.
									if (outIndex >= distance)
									{
										from = outIndex - distance;
										// At distance 1 the copy goes byte by byte; Array.Copy
										// keeps the source as it was before copying, so it would
										// not repeat the byte.
										if (outIndex - from > 0 && 2 > outIndex - from)
										{
											s.ABAAAB[outIndex++] = s.ABAAAB[from++];
											s.ABAAAB[outIndex++] = s.ABAAAB[from++];
											count -= 2;
										}
										else
										{
											Array.Copy(s.ABAAAB, from, s.ABAAAB, outIndex, 2);
											outIndex += 2;
											from += 2;
											count -= 2;
										}
									}
									else
									{
										// The source wraps: add s.BBAAAB until from is
										// non-negative, copy the run up to the window end, then
										// continue from 0.
										from = outIndex - distance;
										do
										{
											from += s.BBAAAB;
										}
										while (from < 0);
										// entry now holds the number of bytes left before the
										// window end.
										entry = s.BBAAAB - from;
										if (count > entry)
										{
											count -= entry;
											if (outIndex - from > 0 && entry > outIndex - from)
											{
												do
												{
													s.ABAAAB[outIndex++] = s.ABAAAB[from++];
												}
												while (--entry != 0);
											}
											else
											{
												Array.Copy(s.ABAAAB, from, s.ABAAAB, outIndex, entry);
												outIndex += entry;
												from += entry;
												entry = 0;
											}
											from = 0;
										}
									}
									// Copy the rest; go byte by byte when the distance is below
									// count, so repeats are rebuilt, e.g. distance 3 and count 7
									// repeat the last 3 bytes.
									if (outIndex - from > 0 && count > outIndex - from)
									{
										do
										{
											s.ABAAAB[outIndex++] = s.ABAAAB[from++];
										}
										while (--count != 0);
									}
									else
									{
										Array.Copy(s.ABAAAB, from, s.ABAAAB, outIndex, count);
										outIndex += count;
										from += count;
										count = 0;
									}
									break;
								}
								if ((entry & 64) == 0)
								{
									// Distance sub-table: add the offset and the next entry-width
									// bits to the index.
									index += table[pos + 2];
									index += bitBuffer & InflateMask[entry];
									pos = (tableBase + index) * 3;
									entry = table[pos];
								}
								else
								{
									z.msg = "invalid distance code";
									// Give back whole buffered bytes, but no more than this call
									// read. E.g. bitCount 21 with 5 bytes read gives back 2 and
									// leaves 5 bits.
									count = z.avail_in - inAvail;
									count = (bitCount >> 3 < count) ? (bitCount >> 3) : count;
									inAvail += count;
									inIndex -= count;
									bitCount -= count << 3;
									s.AAAAAB = bitBuffer;
									s.BBBBB = bitCount;
									z.avail_in = inAvail;
									z.total_in += inIndex - z.next_in_index;
									z.next_in_index = inIndex;
									s.BABAAB = outIndex;
									return Z_DATA_ERROR;
								}
							}
							break;
						}
						if ((entry & 64) == 0)
						{
							// Literal/length sub-table step; a literal found here ends the symbol.
							index += table[pos + 2];
							index += bitBuffer & InflateMask[entry];
							pos = (tableBase + index) * 3;
							if ((entry = table[pos]) == 0)
							{
								bitBuffer >>= table[pos + 1];
								bitCount -= table[pos + 1];
								s.ABAAAB[outIndex++] = (byte)table[pos + 2];
								outAvail--;
								break;
							}
						}
						else
						{
							// Bit 32 with bit 64 is end of block: return Z_STREAM_END after giving
							// back unused bytes.
							if ((entry & 32) != 0)
							{
								count = z.avail_in - inAvail;
								count = (bitCount >> 3 < count) ? (bitCount >> 3) : count;
								inAvail += count;
								inIndex -= count;
								bitCount -= count << 3;
								s.AAAAAB = bitBuffer;
								s.BBBBB = bitCount;
								z.avail_in = inAvail;
								z.total_in += inIndex - z.next_in_index;
								z.next_in_index = inIndex;
								s.BABAAB = outIndex;
								return Z_STREAM_END;
							}
							z.msg = "invalid literal/length code";
							count = z.avail_in - inAvail;
							count = (bitCount >> 3 < count) ? (bitCount >> 3) : count;
							inAvail += count;
							inIndex -= count;
							bitCount -= count << 3;
							s.AAAAAB = bitBuffer;
							s.BBBBB = bitCount;
							z.avail_in = inAvail;
							z.total_in += inIndex - z.next_in_index;
							z.next_in_index = inIndex;
							s.BABAAB = outIndex;
							return Z_DATA_ERROR;
						}
					}
				}
			}
			while (outAvail >= 258 && inAvail >= 10);
			// Normal exit once space or input falls below the margins; whole unused bytes are
			// handed back in the same way.
			count = z.avail_in - inAvail;
			count = (bitCount >> 3 < count) ? (bitCount >> 3) : count;
			inAvail += count;
			inIndex -= count;
			bitCount -= count << 3;
			s.AAAAAB = bitBuffer;
			s.BBBBB = bitCount;
			z.avail_in = inAvail;
			z.total_in += inIndex - z.next_in_index;
			z.next_in_index = inIndex;
			s.BABAAB = outIndex;
			return Z_OK;
		}
	}
}

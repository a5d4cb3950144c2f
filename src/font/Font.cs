/*
 * Draws text from one image strip that holds a fixed-width glyph per character side by side, so
 * each glyph is found by its offset along the strip. Plain strings go through drawLineBreakText,
 * which splits them into words with getWord and draws each word through drawWord, wrapping on a
 * character-count limit and on newlines. The drawText overloads only stack shadow and bold copies
 * around that path, drawing shadows first so the face stays on top. Character arrays take a
 * simpler single-row path that supports anchoring.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using StaticHolder = com.alrania.engine.adapters.StaticHolder;
		
namespace com.alrania.engine.font
{
    public class Font {
        /// <summary>
        /// The strip width divided by this gives characterWidth; the glyphs cover codes 33 to 90,
        /// which is 58 codes.
        /// </summary>
        private const int NUMBER_OF_CHARACTERS = 58;
        public const int LEFT = 0;
        public const int RIGHT = 1;
        public const int CENTERED = 2;
        private Image2D fontImage;
        public String fontName;
        public int characterWidth;
        public int characterHeight;
        /// <summary>
        /// Both colours are static and shared by every Font. Each constructor sets WHITE's red,
        /// green and blue to 1, while BLACK is not assigned here.
        /// </summary>
        public static EngineColor BLACK = new EngineColor();
        public static EngineColor WHITE = new EngineColor();
        /// <summary>
        /// A scratch holder through which drawWord returns its end position; the one instance per
        /// Font is reused on every call.
        /// </summary>
        private FontWriteProperties pos = new FontWriteProperties();
		
        public Font(Image2D fontImage, String fontName) {
            this.fontImage = fontImage;
            characterWidth = fontImage.getWidth() / NUMBER_OF_CHARACTERS;
            characterHeight = fontImage.getHeight();
            this.fontName = fontName;
            WHITE.r = 1.0f;
            WHITE.g = 1.0f;
            WHITE.b = 1.0f;
        }
		
        public void drawCharacter(int x, int y, int characterNumber, int shadowOffset) {
            drawCharacter(x, y, characterNumber, shadowOffset, BLACK, WHITE, 1.0f);
        }
		
        public void drawCharacter(int x, int y, int characterNumber, int shadowOffset, EngineColor shadowColor, EngineColor textColor, float alpha) {
            int drawX = convertCharacter(characterNumber);
            // A space draws neither shadow nor face, but callers still advance one glyph width
            // past it.
            if(characterNumber == 32)
                return;
            // Each shadow copy sits one more pixel down and right, so a shadowOffset of 2 draws
            // copies at +1 and +2 before the face.
            for(int i = 1; i <= shadowOffset; i++) {
                fontImage.draw(x + i, y + i, 5, drawX, 0, characterWidth, characterHeight,
                    shadowColor.r, shadowColor.g, shadowColor.b, alpha);
            }
            fontImage.draw(x, y, 5, drawX, 0, characterWidth, characterHeight, textColor.r, textColor.g, textColor.b, alpha);
        }
		
        /// <summary>
        /// A width of 10000 characters means text wraps only at newlines unless a row passes that
        /// length.
        /// </summary>
        public void drawText(int x, int y, String text, int shadowOffset) {
            for(int i = 1; i <= shadowOffset; i++) {
                drawLineBreakText(x + i, y + i, text, BLACK, 10000, 1.0f);
            }
            drawLineBreakText(x, y, text, WHITE, 10000, 1.0f);
        }
		
        public void drawText(int x, int y, String text, int shadowOffset, int width, bool bold, float a) {
            for(int i = 1; i <= shadowOffset; i++) {
                drawLineBreakText(x + i, y + i, text, BLACK, width, a);
                // Bold is a second copy one pixel to the right, added to each shadow layer and to
                // the face.
                if(bold) {
                    drawLineBreakText(x + i + 1, y + i, text, BLACK, width, a);
                }
            }
            drawLineBreakText(x, y, text, WHITE, width, a);
            if(bold) {
                drawLineBreakText(x + 1, y, text, WHITE, width, a);
            }
        }
		
        public void drawText(int x, int y, String text, int shadowOffset, EngineColor shadowColor, EngineColor textColor) {
            for(int i = 1; i <= shadowOffset; i++) {
                drawLineBreakText(x + i, y + i, text, shadowColor, 10000, 1.0f);
            }
            drawLineBreakText(x, y, text, textColor, 10000, 1.0f);
        }
		
        public void drawText(int x, int y, String text, int shadowOffset, EngineColor shadowColor, EngineColor textColor, float alpha) {
            for(int i = 1; i <= shadowOffset; i++) {
                drawLineBreakText(x + i, y + i, text, shadowColor, 10000, alpha);
            }
            drawLineBreakText(x, y, text, textColor, 10000, alpha);
        }
		
        /// <summary>
        /// width counts characters, not pixels: ii is the position within the current row and rises
        /// by one for each glyph drawn or space skipped. A word that does not fit starts a new row
        /// at origX, and a word longer than width is still drawn whole on its own row. Empty text
        /// draws nothing, because getWord returns -1 at once.
        /// </summary>
        public void drawLineBreakText(int x, int y, String text, EngineColor color, int width, float alpha) {
            int origX = x;
            bool end = false;
            int start = 0;
            int ii = 0;
            while(!end) {
                int wlength = getWord(text, start);
                if(wlength != -1) {
                    // wlength includes the space or newline that ends the word. So with width 10
                    // and ii at 6, the word "abc " (length 4) still fits and leaves ii at 10.
                    if(ii + wlength <= width) {
                        drawWord(x, y, text, start, start + wlength, color.r, color.g, color.b, pos, origX, ii, alpha);
                        start = pos.textIndex;
                        ii = pos.rowPosition;
                        x = pos.x;
                        y = pos.y;
                    }
                    else {
                        x = origX;
                        y += characterHeight;
                        ii = 0;
                        drawWord(x, y, text, start, start + wlength, color.r, color.g, color.b, pos, origX, ii, alpha);
                        start = pos.textIndex;
                        ii = pos.rowPosition;
                        x = pos.x;
                        y = pos.y;
                    }
                }
                else
                    end = true;
            }
        }
		
        public void drawAnchoredText(int x, int y, CharacterIntArray characterIntArray, int shadowOffset, EngineColor shadowColor, EngineColor textColor, float alpha, int anchor) {
            // RIGHT makes the text end at x. CENTERED multiplies before halving, so 3 glyphs 7
            // pixels wide shift left by 21 / 2 = 10. Any other anchor draws from x.
            if(anchor == Font.RIGHT) {
                drawText(x - characterWidth * characterIntArray.size(), y, characterIntArray, shadowOffset, shadowColor, textColor, alpha);
                return;
            }
            if(anchor == Font.CENTERED) {
                drawText(x - characterWidth * characterIntArray.size() / 2, y, characterIntArray, shadowOffset, shadowColor, textColor, alpha);
                return;
            }
            drawText(x, y, characterIntArray, shadowOffset, shadowColor, textColor, alpha);
        }
		
        public void drawText(int x, int y, CharacterIntArray characterIntArray, int shadowOffset, EngineColor shadowColor, EngineColor textColor, float alpha) {
            // All shadows are drawn before any face so a neighbour's shadow never covers a face. A
            // shadow is the glyph one pixel down-right in the shadow colour, with the rest of the
            // stack as its own shadow.
            if(shadowOffset > 0) {
                for(int i=0; i<characterIntArray.size(); i++) {
                    drawCharacter(x + i * characterWidth + 1, y + 1, characterIntArray.get(i), shadowOffset - 1, shadowColor, shadowColor, alpha);
                }
            }
            for(int i=0; i<characterIntArray.size(); i++) {
                drawCharacter(x + i * characterWidth, y, characterIntArray.get(i), 0, shadowColor, textColor, alpha);
            }
        }
		
        public void drawText(int x, int y, CharacterIntArray characterIntArray, int shadowOffset) {
            drawText(x, y, characterIntArray, shadowOffset, BLACK, WHITE, 1.0f);
        }
		
        /// <summary>
        /// Draws text[start, end) and hands x, y, the next text index and the row position back
        /// through pos. A newline moves down one row to origX and resets the row position, while a
        /// space only advances.
        /// </summary>
        private void drawWord(int x, int y, String text, int start, int end, float r, float g, float b, FontWriteProperties pos, int origX, int ii, float alpha) {
            int i = start;
            for(; i < end; i++) {
                int c = StaticHolder.StringFunctions.characterAt(text, i);
                int drawX = convertCharacter(c);
                if(c == 32) {
                    x += characterWidth;
                    ii++;
                    continue;
                }
                else if(c == 10) {
                    y += characterHeight;
                    x = origX;
                    ii = 0;
                    continue;
                }
                else {
                    fontImage.draw(x, y, 5, drawX, 0, characterWidth, characterHeight, r, g, b, alpha);
                    x += characterWidth;
                    ii++;
                }
            }
            pos.x = x;
            pos.y = y;
            pos.textIndex = i;
            pos.rowPosition = ii;
        }
		
        /// <summary>
        /// Returns the length of the word at start, including the space or newline that ends it, so
        /// a lone separator counts as a word of length 1. A word that runs to the end of the text
        /// has no separator to add. Returns -1 once start reaches the end.
        /// </summary>
        private int getWord(String text, int start) {
            if(start >= text.Length)
                return -1;
            int numcharacters = 0;
            for(int i = start; i < text.Length; i++) {
                int c = StaticHolder.StringFunctions.characterAt(text, i);
                if(c != 32 && c != 10) {
                    numcharacters++;
                }
                else {
                    return numcharacters + 1;
                }
            }
            if(numcharacters == 0)
                return -1;
            return numcharacters;
        }
		
        /// <summary>
        /// Lower-case ASCII letters are folded to upper case. Codes 33 to 90 map to offset (code -
        /// 33) * characterWidth, so code 65 with 10-pixel glyphs gives 320; anything else falls
        /// back to glyph slot 31.
        /// </summary>
        private int convertCharacter(int characterX) {
            if(characterX >= 97 && characterX <= 122)
                characterX -= 32;
            if(characterX > 32 && characterX < 91) {
                characterX -= 33;
                characterX *= characterWidth;
                return characterX;
            }
            return 31 * characterWidth;
        }
		
        /// <summary>
        /// Assumes one row and one glyph per character, so newline characters are counted as glyphs
        /// too.
        /// </summary>
        public int getWidth(String label) {
            return characterWidth * label.Length;
        }
		
        public int getHeight(String label) {
            return characterHeight;
        }
		
        public int getWidth(CharacterIntArray characterIntArray) {
            return characterWidth * characterIntArray.size();
        }
    }
}

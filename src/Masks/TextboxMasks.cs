using System;
using System.Windows.Forms;

namespace XRC_9000_Launcher.Masks
{
    public class TextboxMasks
    {
        /// <summary>
        /// IPv4 validation mask 0-255.0-255.0-255.0-255
        ///      Examples: 
        ///      this.textBox.KeyDown += new KeyEventHandler(delegate(Object o, KeyEventArgs a) { TextboxMasks.IpMask(this.textBox, a); });
        ///      this.textBox.MaxLength = 15;
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        public static void IpMask(TextBox obj, KeyEventArgs e)
        {
            //Validation Mask xxx.xxx.xxx.xxx
            int curStart = obj.SelectionStart;//Start index of currently selected section
            int curLength = obj.SelectionLength;//Length of currently selected section

            //Allow navigation backwards and forwards through without modifying
            if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.Home && e.KeyCode != Keys.End && e.KeyCode != Keys.Space)
            {
                //Typing not used for command entry
                if (!(e.Shift && (e.KeyCode == Keys.Decimal || e.KeyCode == Keys.OemPeriod)))
                {
                    int nthPeriod = 0;  //Start of search for nth period section
                    int nextPeriod = 0; //Nth period instance
                    //Select Only valid entry keys 0-9 no special shifted values and those only on full keyboards
                    //Mask logic only for typed text not deleted text
                    if (curStart < obj.TextLength)
                    {
                        if ((e.KeyCode != Keys.Back) && (e.KeyCode != Keys.Delete))
                        {
                            //Enter data and demo
                            if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))//Only numeric
                            {
                                int prevPeriod = 0;//Possible period locations
                                //clear special case of selected entire text, replace with template learn and teach value typed
                                if (curLength == obj.TextLength)
                                {
                                    obj.Text = "...";
                                }
                                //Remove values highlighted for replacement
                                else if (curLength >= 1)
                                {
                                    for (int x = curStart; x < (curStart + curLength); x++)
                                    {
                                        if (obj.Text.Substring(x, 1) != ".")
                                        {
                                            obj.Text = obj.Text.Remove(x, 1);
                                            x--;
                                            curLength--;
                                        }
                                    }
                                }
                                //Find the next period in the 4 part IP address
                                nthPeriod = 0;
                                nextPeriod = obj.Text.IndexOf(".", curStart);
                                while (prevPeriod != nextPeriod)
                                {
                                    prevPeriod = obj.Text.IndexOf(".", nthPeriod + 1);
                                    if (prevPeriod != nextPeriod)
                                    {
                                        nthPeriod = prevPeriod;
                                    }
                                }
                                //Split text into parts based on periods for testing 255.255.255.255 filling
                                String[] sections = obj.Text.Split('.');
                                //Logic to decide how to proceed with each segment 3 spaces or less
                                //Figure out input entry scenario
                                //Process at first segment start
                                if (nthPeriod == 0)//FirstSegment
                                {
                                    //AutoFill and movecursor
                                    if ((nextPeriod - nthPeriod) == 3)//pos<period
                                    {
                                        if (obj.Text.Substring(curStart, 1).Equals("."))
                                        {
                                            curStart++;
                                            if (curStart < obj.TextLength && obj.Text.Substring(curStart, 1).Equals("_"))
                                            {
                                                obj.Text = obj.Text.Remove(curStart, 1);
                                            }
                                            else if (curStart < obj.TextLength && obj.Text.Substring(curStart, 1) != ".")
                                            {
                                                e.SuppressKeyPress = true;
                                            }
                                        }
                                        else if (obj.Text.Substring(curStart, 1).Equals("_"))
                                        {
                                            obj.Text = obj.Text.Remove(curStart, 1);
                                        }
                                        else //Remove old value in 3 room segment
                                        {
                                            obj.Text = obj.Text.Remove(curStart, 1);
                                        }
                                    }
                                    else//pos<=period
                                    {
                                        if (obj.Text.Substring(curStart, 1).Equals("_"))
                                        {
                                            obj.Text = obj.Text.Remove(curStart, 1);
                                        }
                                    }
                                }
                                //All other segments
                                else if (nextPeriod == -1)//LastSegment
                                {
                                    if (sections[sections.Length - 1].Length == 3)//Derived period
                                    {
                                        if (obj.Text.Substring(curStart, 1).Equals("_"))
                                        {
                                            obj.Text = obj.Text.Remove(curStart, 1);
                                        }
                                        else //Remove old value in 3 place section
                                        {
                                            obj.Text = obj.Text.Remove(curStart, 1);
                                        }
                                    }
                                    else//Extra room in segment
                                    {
                                        if (curStart < obj.TextLength)
                                        {
                                            if (obj.Text.Substring(curStart, 1).Equals("_"))
                                            {
                                                obj.Text = obj.Text.Remove(curStart, 1);
                                            }
                                        }
                                    }
                                }
                                else//middleSegments
                                {
                                    if ((nextPeriod - nthPeriod) == 4)//Middle Period
                                    {
                                        if (obj.Text.Substring(curStart, 1).Equals("."))//Simulate right arrow
                                        {
                                            curStart++;
                                            if (curStart < obj.TextLength)
                                            {
                                                //Bugfix remove "_" after a send in this section of ip
                                                if (obj.Text.Substring(curStart, 1).Equals("_"))
                                                {
                                                    obj.Text = obj.Text.Remove(curStart, 1);
                                                }
                                                else if (obj.Text.Substring(curStart, 1) != ".")
                                                {
                                                    e.SuppressKeyPress = true;
                                                }
                                            }
                                        }
                                        else//Autofill data
                                        {
                                            if (obj.Text.Substring(curStart, 1).Equals("_"))
                                            {
                                                obj.Text = obj.Text.Remove(curStart, 1);
                                            }
                                            else //Remove old value in 3 room segment
                                            {
                                                obj.Text = obj.Text.Remove(curStart, 1);
                                            }
                                        }
                                    }
                                    else //No special sending or width just "_" removal if we are still in region with entry underline
                                    {
                                        if (obj.Text.Substring(curStart, 1).Equals("_"))
                                        {
                                            obj.Text = obj.Text.Remove(curStart, 1);
                                        }
                                    }
                                }
                            }
                            else//Typing unvalidated characters 
                            {
                                if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)//Auto Jump for full keypad
                                {
                                    curStart = curStart + 1;
                                    e.SuppressKeyPress = true;
                                }
                                else//Replace non numerical characters
                                {
                                    e.SuppressKeyPress = true;
                                }
                            }
                        }
                        //Remove with entire selection
                        else if (e.KeyCode == Keys.Back)
                        {
                            curStart = RemoveSelection(obj, e, curStart, curLength);
                        }
                        //Remove with entire selection
                        else if (e.KeyCode == Keys.Delete)
                        {
                            curStart = RemoveSelection(obj, e, curStart, curLength);
                        }
                    }
                    //Type past expected length
                    else
                    {
                        //Append new values and block appending 3 period segment limit
                        if ((e.KeyCode != Keys.Back) && (e.KeyCode != Keys.Delete))
                        {
                            //Enter data and demo
                            if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))//Only numeric
                            {
                                nextPeriod = 0;
                                nextPeriod = obj.Text.LastIndexOf(".");
                                if ((obj.TextLength - nextPeriod) > 3)
                                    e.SuppressKeyPress = true;
                            }
                            else//Not allowed on default validation just consume
                            {
                                String[] sections = obj.Text.Split(new string[] { "." }, StringSplitOptions.None);
                                if (sections.Length == 4)
                                {
                                    e.SuppressKeyPress = true;
                                }
                            }
                        }
                        //Remove directional keys move cursor
                        else if (e.KeyCode == Keys.Back)
                        {
                            //Remove underline or selection and replace with template
                            if (curLength == obj.TextLength)
                            {
                                obj.Text = "...";
                                e.SuppressKeyPress = true;
                            }
                            else
                            {
                                if (obj.Text.Substring(curStart - 1, 1).Equals("."))
                                {
                                    curStart--;
                                    e.SuppressKeyPress = true;
                                }
                            }
                        }
                        //Remove directional keys move cursor
                        else if (e.KeyCode == Keys.Delete)
                        {
                            //Remove underline or selection and replace with template
                            if (curLength == obj.TextLength)
                            {
                                obj.Text = "...";
                                e.SuppressKeyPress = true;
                            }
                            else
                            {
                                if ((obj.TextLength > curStart) && (obj.Text.Substring(curStart, 1).Equals(".")))
                                {
                                    curStart++;
                                    e.SuppressKeyPress = true;
                                }
                            }
                        }
                    }

                    obj.SelectionStart = curStart;
                }
                else
                {
                    e.SuppressKeyPress = true;
                }
            }
            else
            {
                if (e.KeyCode == Keys.Space)
                {
                    e.SuppressKeyPress = true;
                }
            }
        }

        /// <summary>
        /// Removed a selection set from the textbox "." Characters are not removed.
        /// (only works on IP String
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        /// <param name="curStart"></param>
        /// <param name="curLength"></param>
        /// <returns></returns>
        public static int RemoveSelection(TextBox obj, KeyEventArgs e, int curStart, int curLength)
        {
            //Remove underline or selection and replace with template
            if (curLength == obj.TextLength)
            {
                //Remove everything typed or selected
                obj.Text = "...";
                e.SuppressKeyPress = true;
            }
            //Remove selection
            else if ((!obj.Text.Substring(curStart, curLength).Contains(".")) && curLength > 1)
            {
                //Select without "." charaters selected, replace and reselect to center numeric data
                obj.SelectionLength = curLength;
            }
            //Replace a selection containing a period, remove numeric and strip out "." characters and move end curser to backspace position
            else if (curLength >= 1)
            {
                //Remove minons periods characters
                for (int x = curStart; x < (curStart + curLength); x++)
                {
                    if (obj.Text.Substring(x, 1) != ".")
                    {
                        obj.Text = obj.Text.Remove(x, 1);
                        x--;
                        curLength--;
                    }
                }
                e.SuppressKeyPress = true;
            }
            //Remove directional keys move cursor
            else if (e.KeyCode == Keys.Back && curStart > 0 && obj.Text.Substring((curStart - 1), 1).Equals("."))
            {
                curStart = curStart - 1;
                e.SuppressKeyPress = true;
            }
            //Remove directional keys move cursor
            else if (e.KeyCode == Keys.Delete && curStart < obj.TextLength && obj.Text.Substring(curStart, 1).Equals("."))
            {
                curStart = curStart + 1;
                e.SuppressKeyPress = true;
            }

            return curStart;
        }
    }
}

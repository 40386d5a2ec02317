/*
 * Starts the program by running Form1 as its main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace CalleNor
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}
	}
}

using System;
using StorytellerEngine;
using StorytellerEngine.Runtimes.Console;
using StorytellerEngine.Services;

namespace BradfordMansion
{
    class Program
    {
        static void Main(string[] args)
        {
			//Bootstrap
			StdInOutScreenService screenService = new StdInOutScreenService();
			// Save files go through the encrypting wrapper before they reach the file system.
			IStorageService storageService = new EncryptingStorageWrapperService(new FileSystemStorageService());
			IDebugService? debugService = null;
			IUIIntegrationService? integrationService = new ConsoleIntegrationService();
			// A first argument of "debug" turns on the file debug service. Any first argument is
			// also tried as a save name below.
			if (args.Length > 0 && args[0] == "debug") 
			{
				debugService = new FileDebugService();
			}

			//Fire up the engine
			Engine engine = Engine.Create(new Game.Game(), screenService, storageService, integrationService, debugService);

			//Determine whether or not we're loading a saved game
			if (args.Length > 0 && engine.IsSavedGame(args[0])) 
			{
				engine.RestoreSavedGame(args[0]);
			}
			else 
			{
				engine.StartNewGame();
				
			}

			// Main loop
			while(engine.IsEngineRunning) 
			{
				string input = "";

				//In order to read single keystroke if needed
				if(screenService.SingleDigitInput) 
				{
					// While dialog options are shown, a single keypress picks one without Enter
					// and is not echoed.
					input = System.Console.ReadKey(true).KeyChar.ToString();
				}
				else
				{
					input = System.Console.ReadLine();
				}

				engine.ProcessInput(input);
			}

			//Teardown
			engine.Shutdown();
		} 
	}
}

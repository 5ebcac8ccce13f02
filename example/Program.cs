// The start: the host's part. It builds the scene, runs the first frame, then does what each line of standard
// input names and prints the status after it.
using System;

GardenScene scene = GardenScene.Build();
scene.Do("wait 0.1");
Console.WriteLine(scene.Status());
string line;
while ((line = Console.ReadLine()) != null) {
	if (!scene.Do(line)) Console.WriteLine("words: " + scene.Words);
	Console.WriteLine(scene.Status());
}

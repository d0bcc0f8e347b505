using UnityEngine;

namespace Prinelix {
	// Child version of AnimalAudioBase, because 
	// generics won't serialize properly in unity.
	public class AnimalAudio : AnimalAudioBase<LandAnimal> { }
}

/* STAND-IN for Visualizations.dll, the host of Windows Media Player's visualization plug-ins,
 * which these machines lack (Visualization.cs calls it). visCreate gives a handle for any class
 * id; the other calls accept their arguments and return true; visRender draws nothing. */
#include <stdint.h>

typedef struct { uint8_t Data[16]; } Guid;

static uint32_t sNext = 0;

uint32_t visCreate(Guid vId)
{
	(void)vId;
	return ++sNext;
}

void visRelease(uint32_t vVis)
{
	(void)vVis;
}

int visRender(uint32_t vVis, void *vLevels, void *vHdc, void *vRect)
{
	(void)vVis; (void)vLevels; (void)vHdc; (void)vRect;
	return 1;
}

int visSetCurrentPreset(uint32_t vVis, int32_t vPreset)
{
	(void)vVis; (void)vPreset;
	return 1;
}

int visMediaInfo(uint32_t vVis, int32_t vChannelCount, int32_t vSampleRate, const void *vTitle)
{
	(void)vVis; (void)vChannelCount; (void)vSampleRate; (void)vTitle;
	return 1;
}

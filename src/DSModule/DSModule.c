/* DSModule: the program's video player (DirectShow.cs calls it through DllImport("DSModule.dll")),
 * written over FFmpeg. It decodes the frame that is due by its clock, converts it to 32-bit BGRX
 * and writes it into the texture the program hands out through its callbacks. */
#include <stdlib.h>
#include <time.h>
#include <libavcodec/avcodec.h>
#include <libavformat/avformat.h>
#include <libswscale/swscale.h>

typedef struct { int Pitch; void *Bits; } LockedRect;
typedef void (*MessageCallback)(const char *vMsg);
typedef void (*CreateTextureCallback)(int vWidth, int vHeight);
typedef LockedRect (*LockTextureCallback)(void);
typedef void (*SimpleCallback)(void);

typedef struct
{
	CreateTextureCallback CreateTexture;
	LockTextureCallback LockTexture;
	SimpleCallback UnlockTexture;
	SimpleCallback OnFinishedPlaying;
	AVFormatContext *Format;
	AVCodecContext *Codec;
	struct SwsContext *Scaler;
	AVFrame *Frame;
	AVPacket *Packet;
	int Stream;
	int Loop;
	int Running;
	int Finished;
	int HaveFrame;   /* Frame holds a decoded frame not shown yet */
	double Start;    /* the monotonic time at which the clock read 0, while running */
	double Position; /* the clock, while stopped */
} Player;

static MessageCallback sMessage = NULL;

static double Now(void)
{
	struct timespec lTime;
	clock_gettime(CLOCK_MONOTONIC, &lTime);
	return lTime.tv_sec + lTime.tv_nsec / 1e9;
}

static double Clock(Player *vPlayer)
{
	return vPlayer->Running ? Now() - vPlayer->Start : vPlayer->Position;
}

static void SetClock(Player *vPlayer, double vSecs)
{
	vPlayer->Position = vSecs;
	vPlayer->Start = Now() - vSecs;
}

static void Close(Player *vPlayer)
{
	sws_freeContext(vPlayer->Scaler);
	avcodec_free_context(&vPlayer->Codec);
	avformat_close_input(&vPlayer->Format);
	vPlayer->Scaler = NULL;
	vPlayer->HaveFrame = 0;
}

static void Seek(Player *vPlayer, double vSecs)
{
	if (!vPlayer->Format) return;
	AVStream *lStream = vPlayer->Format->streams[vPlayer->Stream];
	int64_t lTs = (int64_t)(vSecs / av_q2d(lStream->time_base));
	if (lStream->start_time != AV_NOPTS_VALUE) lTs += lStream->start_time;
	av_seek_frame(vPlayer->Format, vPlayer->Stream, lTs, AVSEEK_FLAG_BACKWARD);
	avcodec_flush_buffers(vPlayer->Codec);
	vPlayer->HaveFrame = 0;
	vPlayer->Finished = 0;
	SetClock(vPlayer, vSecs);
}

/* Decodes the next frame into Frame; 0 at the end of the file. */
static int Decode(Player *vPlayer)
{
	for (;;)
	{
		int lResult = avcodec_receive_frame(vPlayer->Codec, vPlayer->Frame);
		if (lResult == 0) return 1;
		if (lResult == AVERROR_EOF) return 0;
		if (av_read_frame(vPlayer->Format, vPlayer->Packet) < 0)
		{
			avcodec_send_packet(vPlayer->Codec, NULL);
			continue;
		}
		if (vPlayer->Packet->stream_index == vPlayer->Stream)
			avcodec_send_packet(vPlayer->Codec, vPlayer->Packet);
		av_packet_unref(vPlayer->Packet);
	}
}

static double FrameTime(Player *vPlayer)
{
	AVStream *lStream = vPlayer->Format->streams[vPlayer->Stream];
	int64_t lTs = vPlayer->Frame->best_effort_timestamp;
	if (lTs == AV_NOPTS_VALUE) return 0;
	if (lStream->start_time != AV_NOPTS_VALUE) lTs -= lStream->start_time;
	return lTs * av_q2d(lStream->time_base);
}

static void ShowFrame(Player *vPlayer)
{
	LockedRect lRect = vPlayer->LockTexture();
	uint8_t *lDst[4] = { (uint8_t *)lRect.Bits, NULL, NULL, NULL };
	int lPitch[4] = { lRect.Pitch, 0, 0, 0 };
	sws_scale(vPlayer->Scaler, (const uint8_t * const *)vPlayer->Frame->data, vPlayer->Frame->linesize,
		0, vPlayer->Codec->height, lDst, lPitch);
	vPlayer->UnlockTexture();
}

void dsSetMessageCB(MessageCallback vCallback)
{
	sMessage = vCallback;
}

void *dsCreateDirectShow(CreateTextureCallback vCreateTexture, LockTextureCallback vLockTexture,
	SimpleCallback vUnlockTexture, SimpleCallback vOnFinishedPlaying)
{
	Player *lPlayer = calloc(1, sizeof(Player));
	av_log_set_level(AV_LOG_ERROR);
	lPlayer->CreateTexture = vCreateTexture;
	lPlayer->LockTexture = vLockTexture;
	lPlayer->UnlockTexture = vUnlockTexture;
	lPlayer->OnFinishedPlaying = vOnFinishedPlaying;
	lPlayer->Frame = av_frame_alloc();
	lPlayer->Packet = av_packet_alloc();
	return lPlayer;
}

void dsDestroyDirectShow(Player *vPlayer)
{
	if (!vPlayer) return;
	Close(vPlayer);
	av_frame_free(&vPlayer->Frame);
	av_packet_free(&vPlayer->Packet);
	free(vPlayer);
}

/* Opens the file's video stream and makes the texture for it; 0 when it can't be played. */
int dsSetFile(Player *vPlayer, const char *vFilename)
{
	const AVCodec *lDecoder = NULL;
	Close(vPlayer);
	if (avformat_open_input(&vPlayer->Format, vFilename, NULL, NULL) < 0) return 0;
	if (avformat_find_stream_info(vPlayer->Format, NULL) < 0
		|| (vPlayer->Stream = av_find_best_stream(vPlayer->Format, AVMEDIA_TYPE_VIDEO, -1, -1, &lDecoder, 0)) < 0)
	{
		Close(vPlayer);
		return 0;
	}
	vPlayer->Codec = avcodec_alloc_context3(lDecoder);
	avcodec_parameters_to_context(vPlayer->Codec, vPlayer->Format->streams[vPlayer->Stream]->codecpar);
	if (avcodec_open2(vPlayer->Codec, lDecoder, NULL) < 0 || vPlayer->Codec->width <= 0)
	{
		Close(vPlayer);
		return 0;
	}
	vPlayer->Scaler = sws_getContext(vPlayer->Codec->width, vPlayer->Codec->height, vPlayer->Codec->pix_fmt,
		vPlayer->Codec->width, vPlayer->Codec->height, AV_PIX_FMT_BGR0, SWS_BILINEAR, NULL, NULL, NULL);
	vPlayer->Finished = 0;
	SetClock(vPlayer, 0);
	vPlayer->CreateTexture(vPlayer->Codec->width, vPlayer->Codec->height);
	return 1;
}

void dsSetLoop(Player *vPlayer, int vLoop)
{
	vPlayer->Loop = vLoop;
}

void dsRun(Player *vPlayer)
{
	if (!vPlayer->Running) SetClock(vPlayer, vPlayer->Position);
	vPlayer->Running = 1;
}

void dsStop(Player *vPlayer)
{
	vPlayer->Position = Clock(vPlayer);
	vPlayer->Running = 0;
}

void dsSetPosition(Player *vPlayer, int vPos)
{
	Seek(vPlayer, vPos);
}

/* Shows the frame that is due; at the end it starts again when looping, else reports the end once. */
void dsUpdate(Player *vPlayer)
{
	if (!vPlayer->Format || !vPlayer->Running || vPlayer->Finished) return;
	for (;;)
	{
		if (!vPlayer->HaveFrame)
		{
			if (!Decode(vPlayer))
			{
				if (vPlayer->Loop)
				{
					Seek(vPlayer, 0);
					if (!Decode(vPlayer)) break;
				}
				else
				{
					vPlayer->Finished = 1;
					vPlayer->OnFinishedPlaying();
					break;
				}
			}
			vPlayer->HaveFrame = 1;
		}
		if (FrameTime(vPlayer) > Clock(vPlayer)) break;
		ShowFrame(vPlayer);
		vPlayer->HaveFrame = 0;
	}
}

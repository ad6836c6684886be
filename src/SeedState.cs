// The state field of the soft-body builders (Seed, Seed1, mesh); no member is read.
public enum SeedState {
}
